/*
 * Decides whether the loose or the strict UI variant is shown, and whether the user counts as
 * special. GetShowBtUIParam sets isLooseUI from the channel ID and the SDK validation flag.
 * SetJudgeIsLooseUI then toggles a pair of objects from that choice. SetIsSpecialUser writes
 * UImgr.instance.isSpecialUser.
 */
using UnityEngine;

public class ShowBtUI : MonoBehaviour {

    public static ShowBtUI instance;

    //false严格包设备页面
    //true宽松包设备页面
    bool showBtUI = true; 

    //是否为宽松包设备
    public bool isLooseUI = false;

    void Awake()
    {
        instance = this;
        // The UI stays strict until GetShowBtUIParam runs.
        isLooseUI = false;
    }

    //获得bool参数判断是否为宽松包设备
    public void GetShowBtUIParam()
    {
        showBtUI = LJoymeng.Instance.UseValidateUI();
        string tempChannelId = LJoymeng.Instance.getChannelID();
        // The listed channel IDs always get the strict UI. Any other channel gets the loose UI
        // exactly when UseValidateUI returned false.
        if (tempChannelId == "0001142" ||
                tempChannelId == "0002427" ||
                tempChannelId == "0000699" ||
                tempChannelId == "0001062" ||
                tempChannelId == "1000000" ||
                tempChannelId == "2000000" ||
                tempChannelId == "0001582" ||
                tempChannelId == "0002160")
        {
            //这些渠道使用严格UI
            isLooseUI = false;
        }
        else
        {
            isLooseUI = showBtUI ? false : true;
        }
    }

    //设置是否有UI默认是false 确定是否是严格包
    public void SetJudgeIsLooseUI(bool isloose, GameObject strictObj, GameObject LooseObj)
    {
        // Exactly one of the two objects ends up active.
        GameHelper.SetActiveSafely(strictObj, !isloose);
        GameHelper.SetActiveSafely(LooseObj, isloose);
    }

    //设置是不是特殊用户
    public void SetIsSpecialUser()
    {
        // The SDK-decided type asks the payment SDK, and the other two values set false and true
        // directly. Any other userType leaves isSpecialUser unchanged.
        if (UImgr.instance.userType == UImgr.UserType.SDK判断)
        {
            if (LPayment.Instance.paySDK.IsSpecialUser)
            {
                UImgr.instance.isSpecialUser = true;
            }
            else
            {
                UImgr.instance.isSpecialUser = false;

            }
        }
        else if (UImgr.instance.userType == UImgr.UserType.默认非特殊用户)
        {
            UImgr.instance.isSpecialUser = false;
        }
        else if (UImgr.instance.userType == UImgr.UserType.默认特殊用户)
        {
            UImgr.instance.isSpecialUser = true;
        }
    }
}
