using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Содержит информацию об обновлении второстепенного оружия 
/// </summary>
public class SecondaryWeaponPanel : MonoBehaviour
{
}
