/*
 * Fills the attached NGUI popup list with Localization's known languages, preselects the current
 * one, and applies whichever entry the user picks as the new language.
 */
using UnityEngine;

//팝업 리스트로 언어 선택
[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
    private UIPopupList mList;

    private void Start()
    {
        mList = GetComponent<UIPopupList>();

        //알려진 언어 목록 채우기
        if (Localization.knownLanguages != null)
        {
            mList.items.Clear();

            for (int langIdx = 0, langCount = Localization.knownLanguages.Length; langIdx < langCount; langIdx++)
            {
                mList.items.Add(Localization.knownLanguages[langIdx]);
            }

            // Setting value after the items are filled makes the list show the active language;
            // without known languages the existing items are kept.
            mList.value = Localization.language;
        }

        EventDelegate.Add(mList.onChange, OnChange);
    }

    //선택된 언어 적용
    private void OnChange()
    {
        Localization.language = UIPopupList.current.value;
    }
}
