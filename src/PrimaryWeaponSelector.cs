using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
/// <summary>
/// Селектор первичным оружием 
/// </summary>
public class PrimaryWeaponSelector : MonoBehaviour
{
    [SerializeField] internal Image weaponImage; 
    /// <summary>
    /// Инициализация класса
    /// </summary>
    private void Awake()
    {
         // This requires a Button component on the same GameObject.
         transform.GetComponent<Button>().onClick.AddListener(Click); //добавления слушателея на выбор элемента
    }
    private void Click()
    {
    }
}
