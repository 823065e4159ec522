/*
 * Button hook that starts the remove-ads purchase through the shared IAPManager instance.
 */
using UnityEngine;

public class IAPModel : MonoBehaviour
{
    public void CallBuy_RemoveAds()
    {

        Debug.Log("RemoveAds");
        ///Buy Product by passing ID which you given in IAPManager
        IAPManager.Instance.BuyRemove_Ads();
    }
}
