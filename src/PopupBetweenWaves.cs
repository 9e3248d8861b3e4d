using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Контролирует свойства всплывающих между волнами окон электростанции 
/// </summary>
[System.Serializable] 
public class PopupBetweenWaves
{
    /// <summary>
    /// This is a plain serializable class, so its fields are assigned in the inspector of whichever
    /// component holds it.
    /// </summary>
    [SerializeField] internal Text titleText;
    [SerializeField] internal Text scoreNumberText;
    [SerializeField] internal Button healthButton;
    [SerializeField] internal Button ammoButton;
    [SerializeField] internal float duration;
    [SerializeField] internal Image imageSlider;
}
