/*
 * Each time the object is enabled, sets the attached UILabel to localized entry TextIndex, looking
 * the label up once.
 */
using UnityEngine;

public class TextLocalization : MonoBehaviour
{
    UILabel Text;
    public int TextIndex;

    public void OnEnable()
    {
        if (Text == null)
        {
            Text = GetComponent<UILabel>();
        }

		Text.text = Singleton<TableDataManager>.Instance.GetLocalizeText(TextIndex);
    }
}
