/*
 * Stores any class with a parameterless constructor as BinaryFormatter bytes in a file and reads
 * it back. LoadData goes through ReadFromFile. When the file is missing, ReadFromFile writes a
 * default instance to disk and returns null, so the caller gets a new default and the next load
 * finds the file. Any exception while reading or deserializing is logged and also yields a new
 * default. Serialize and Deserialize both install VersionDeserializationBinder so stored type
 * names resolve against the running assembly. Base64 helpers and a PlayerPrefs wipe sit alongside.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveController
{
    public static string gamePropertiesFilename = "GameSaves";
    /// <summary>
    /// Ends with "/" because every path here is built by plain concatenation of path and file name.
    /// </summary>
    public static string gameSavePath = Application.persistentDataPath + "/";

    public void SaveData<T>(T dataToSave, string fileName, string customFilePath) where T : class, new()
    {
        byte[] content = Serialize<T>(dataToSave);

        // Overwrites any existing file. Exceptions from the write are not caught here, unlike in
        // LoadData.
        File.WriteAllBytes(customFilePath + fileName, content);
    }

    public T LoadData<T>(string fileName, string customFilePath) where T : class, new()
    {
        try
        {
            byte[] fileContent = ReadFromFile<T>(fileName, customFilePath);

            if (fileContent != null)
            {
                return Deserialize<T>(fileContent);
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning(string.Format("Error reading file {0}: {1}. Returning default values.", fileName, e.Message));
        }

        // Reached when the file was missing and has just been created, or when any step threw.
        return new T();
    }

    private byte[] ReadFromFile<T>(string fileName, string customFilePath) where T : class, new()
    {
        if (!File.Exists(customFilePath + fileName))
        {
            Debug.Log(customFilePath + fileName + " does not exist-> set default value");
            // Writing the default now means later loads read real bytes instead of taking this
            // branch again.
            SaveData<T>(new T(), fileName, customFilePath); //avoid MissingReferenceException for variables added later
        }
        else
        {
            return File.ReadAllBytes(customFilePath + fileName);
        }

        return null;
    }

    public byte[] Serialize<T>(T dataToSave) where T : class, new()
    {
        // Set on every call so it is in place whichever of Serialize or Deserialize runs first.
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        MemoryStream ms = new MemoryStream();
        BinaryFormatter bformatter = new BinaryFormatter();
        //VersionDeserializationBinder is used to solve version mismatching problem
        bformatter.Binder = new VersionDeserializationBinder();
        bformatter.Serialize(ms, dataToSave);

        return ms.GetBuffer();
    }

    public T Deserialize<T>(byte[] content) where T : class, new()
    {
        Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

        MemoryStream memStream = new MemoryStream(content);
        BinaryFormatter bFormatter = new BinaryFormatter();
        bFormatter.Binder = new VersionDeserializationBinder();
        // "as T" gives null when the stored object is not a T. That null is returned as is rather
        // than replaced by a default.
        return bFormatter.Deserialize(memStream) as T;
    }

    public sealed class VersionDeserializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Empty names return null, which leaves type resolution to the formatter.
            if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
            {
                Type typeToDeserialize = null;

                // Discards the assembly name recorded in the data, so a type saved by one build
                // resolves by name in the current assembly.
                assemblyName = System.Reflection.Assembly.GetExecutingAssembly().FullName;

                // The following line of code returns the type.
                typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));

                return typeToDeserialize;
            }

            return null;
        }
    }

    public void ClearAllData()
    {
        // Clears every PlayerPrefs key. Save files on disk are not touched.
        PlayerPrefs.DeleteAll();
    }

    private byte[] ReadFromPlayerPrefs<T>(string fileName) where T : class, new()
    {
        if (!PlayerPrefs.HasKey(fileName))
        {
            Debug.Log(fileName + " does not exist-> set default value");
            SaveData(new T(), fileName, string.Empty); //avoid MissingReferenceException for variables added later
        }
        else
        {
            string contentStr = PlayerPrefs.GetString(fileName);
            Debug.Log("LOAD  " + contentStr);
            return ConvertToBytes(contentStr);
        }

        return null;
    }

    /// <summary>
    /// Base64 lets binary save data be stored in a string-only store such as PlayerPrefs.
    /// ConvertToBytes reverses it.
    /// </summary>
    public string ConvertToString(byte[] bytes)
    {
        return Convert.ToBase64String(bytes);
    }

    public byte[] ConvertToBytes(string content)
    {
        return Convert.FromBase64String(content);
    }
}
