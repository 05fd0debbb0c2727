/*
 * Handles completed in-app purchases by product id. The ad-removal product turns off ads, stores a
 * flag in PlayerPrefs and copies it into the main menu's adbutton field. The two coin products
 * pass an amount to the preference manager and then refresh the coin text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Item_purchased : MonoBehaviour {

    public Text playerPreference;

    void changeprefvalue()
    {
        PlayerPrefs.SetInt("ads", 1);
        // Reading the key straight back gives 1, which makes the main menu's Update hide its
        // remove-ads button.
        mainMenuSceneManagerScript.instance.adbutton = PlayerPrefs.GetInt("ads", 0);

    }
    void showcoins()
    {

        playerPreference.text = "" + playerPreferenceManagerScript.instance.GetTotalCoins();

    }
    
    public void OnPurchaseComplete(Product product)
    {
        // Null products are ignored, and ids not listed in the switch have no effect.
        if (product != null)
        {
            switch (product.definition.id)
            {
                case "remove_ads":
                    AdsManager.Instance.RemoveAds();
                    changeprefvalue();
                    break;
                case "cash1":
                    playerPreferenceManagerScript.instance.SetTotalCoins(200);
                    showcoins();
                    break;
                case "cash2":
                    playerPreferenceManagerScript.instance.SetTotalCoins(500);
                    showcoins();
                    break;

            }
        }

    }

}
