using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Селектор скинов меник игры
/// </summary>
public class SkinProperties : MonoBehaviour
{
    [SerializeField] internal Material skinMaterial; 
    [SerializeField] internal int skinIndex; 
    /// <summary>
    /// Инициализация класса
    /// </summary>
    private void Awake()
    {
         // This requires a Button component on the same GameObject.
         transform.GetComponent<Button>().onClick.AddListener(Click); //добавления слушателея на выбор элемента
    }
    /// <summary>
    /// Выбор текущего элемента и событие выбора скина на выходе 
    /// </summary>
    private void Click()
    {
        // The clicked component is passed to the shared select event, so listeners can read its
        // skinMaterial and skinIndex.
        SkinController.TriggerSkinSelectEvent(transform.GetComponent<SkinProperties>());
    }
}
