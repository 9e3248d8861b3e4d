using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
/// <summary>
/// Управляет внешнем видом загрузочного экрана в начале игры 
/// </summary>

public class LoadingInterface : MonoBehaviour
{
    void Awake()
    {
    }
}
