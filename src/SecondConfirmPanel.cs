/*
 * Confirm panel opened with a BundleInfo: it shows the bundle's tip and picks its strict or loose
 * parts. Either button hides it and passes true or false to the bundle's Action<bool>. SetOpenSelf
 * must come before a click, since SetClose reads the bundle it stores.
 */
using System;
using UnityEngine;

/// <summary>
/// 购买二次确认界面: shows the tip and hands the choice to the bundle's Action&lt;bool&gt;.
/// </summary>
public class SecondConfirmPanel : MonoBehaviour
{
    private static SecondConfirmPanel instance;

    public TextMesh tipText;
    // 严格包和宽松包的界面部分
    public GameObject strictObj;
    public GameObject looseObj;

    private BundleInfo m_bundle;

    void Awake()
    {
        instance = this;
    }

    public static void SetOpenSelf(BundleInfo bundle)
    {
        instance.gameObject.SetActive(true);
        instance.m_bundle = bundle;
        instance.tipText.text = bundle.tipInfo;
        ShowBtUI.instance.SetJudgeIsLooseUI(ShowBtUI.instance.isLooseUI, instance.strictObj, instance.looseObj);
    }

    public void OnClickOk()
    {
        SetClose(true);
    }

    public void OnClickCancel()
    {
        SetClose(false);
    }

    private void SetClose(bool isOk)
    {
        gameObject.SetActive(false);
        GameHelper.SetActiveSafely(UImgr.instance.closeBackImg, false);
        // A bundle with no such callback just closes the panel. The callback runs last, after the
        // panel and back image are hidden, so panels it opens are not undone by this close.
        Action<bool> callback = m_bundle.GetAddParam<Action<bool>>();
        if (callback != null)
        {
            callback(isOk);
        }
    }
}
