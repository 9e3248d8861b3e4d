using System;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// Контроллирует свойства обучающих подсказок
/// </summary>
[System.Serializable]
public class TutorialProperties
{
    /// <summary>
    /// The steps are stored in the order they are listed in the inspector.
    /// </summary>
    [SerializeField] internal Transform[] tutorialSteps;
}
