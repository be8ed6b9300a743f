/*
 * Runs a shop that shows one child of listWeapons at a time, wrapping around on left and right,
 * and shows buy or select controls based on ownership stored through playerPrefz. itemsTypes
 * decides whether purchases unlock gun keys (1) or item keys (2). Buying deducts the price for the
 * shown index from saved cash, then unlocks the entry and refreshes the view; if cash is short,
 * panelPurchaseAfter is shown instead. Selecting saves the index as both the current sword and the
 * current gun, and the play and gallon buttons continue through the nextTask event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class shop_script : MonoBehaviour {
    
    public Transform listWeapons;
    public int[] pricesWeapons;
    /// <summary>
    /// Index of the shown child of listWeapons, also used to index pricesWeapons and the saved
    /// ownership keys.
    /// </summary>
    int currentItem;

    public GameObject buyButton, selectButton, selected, lockImage, playButton;

    public Text buyText, buyMSG, myCash;
    public GameObject buyPanel;

    [System.Serializable]
    public struct weaponS {
        [Range(1, 5)]
        public int damage;
        [Range(1, 5)]
        public int staminaCost;
        [Range(1, 5)]
        public int third;
    }
    public weaponS[] weaponInfo;
    public GameObject panelInfo;
    public Sprite infoDull, infoBri;
    public Image imgDamage, imgStamina, img3rd;

    #region newThings
    //newThings
    [Header("new things:")]
    public int itemsTypes; //1:weapons, 2:gallons
    public GameObject panelPurchaseAfter;
    public GameObject[] listShop;
    public GameObject[] nextShop;
    public UnityEngine.Events.UnityEvent nextTask;
    public Transform GallonsParent;
    #endregion

    void Start() {
        // Gun 0 is unlocked again on every shop start, so the first entry is owned.
        playerPrefz.unlockThisGun(0);
        // Opens on the saved sword index, which SELECT_THIS keeps equal to the selected gun.
        currentItem = playerPrefz.getCurrentSword();
        refreshCash();
        showItem(currentItem);

        buttonGallonRefresh();
    }

    public void changeWInfo(weaponS cur) {
        // 0.2 per point fills the bar completely at 5: a damage of 3 gives 0.6.
        imgDamage.fillAmount = 0.2f * cur.damage;
        imgStamina.fillAmount = 0.2f * cur.staminaCost;
        img3rd.fillAmount = 0.2f * cur.third;
    }

    public void refreshCash() {
        myCash.text = playerPrefz.getCash() + "$";
    }

    public void left() {
        currentItem--;
        // Wraps from the first child to the last: with 4 children, -1 becomes 3.
        if (currentItem < 0) { currentItem = listWeapons.childCount - 1; }
        showItem(currentItem);
    }

    public void right() {
        currentItem++;
        if (currentItem >= listWeapons.childCount) { currentItem = 0; }
        showItem(currentItem);
    }

    void showItem(int x) {
        for (int a = 0; a < listWeapons.childCount; a++) {
            if (a == x) { listWeapons.GetChild(a).gameObject.SetActive(true); } else { listWeapons.GetChild(a).gameObject.SetActive(false); }
        }

        // Lock state is read from the item keys in the gallon shop, from the gun keys otherwise.
        if (itemsTypes == 2 ? playerPrefz.ITEMIsUnlocked(x) : playerPrefz.gunIsUnlocked(x)) {
            // selected stays hidden in both branches; an owned entry only offers the select
            // button.
            selected.SetActive(false);
            selectButton.SetActive(true);
            buyButton.SetActive(false);
            //unlock things
            if (lockImage) { lockImage.SetActive(false); }
            if (playButton) { playButton.SetActive(true); }
        } else {
            selected.SetActive(false);
            selectButton.SetActive(false);
            buyButton.SetActive(true);
            //lock things
            if (lockImage) { lockImage.SetActive(true); }
            if (playButton != null) { playButton.SetActive(false); }
        }
    }

    //purchaseFunctions
    public void buyButtonFunc() {
        buyPanel.SetActive(true);
        // The price is read by the shown index, so pricesWeapons needs an entry for every child of
        // listWeapons.
        buyMSG.text = "Do you want to purchase this item for " + pricesWeapons[currentItem] + "$?";
    }

    public void buyButtonNo() {
        buyPanel.SetActive(false);
        panelPurchaseAfter.SetActive(false);
    }

    public void buyButtonYes() {
        bool deducted = playerPrefz.deductCash(pricesWeapons[currentItem]);
        if (deducted) {
            // With 1 the gun is unlocked and also selected; with 2 the item is unlocked but not
            // selected.
            if (itemsTypes == 1) {
                playerPrefz.unlockThisGun(currentItem);
                // SELECT_THIS also calls showItem, so the buttons end up in the owned state.
                buyPanel.SetActive(false); SELECT_THIS(); showItem(currentItem); refreshCash();
                GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.VehiclePurchased, currentItem + 1);
            } if (itemsTypes == 2) {
                playerPrefz.unlockThisITEM(currentItem);
                buyPanel.SetActive(false); buttonGallonRefresh(); showItem(currentItem); refreshCash();
                GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.ItemPurchased, currentItem + 1);
            }
        } else {
            // Shown when saved cash is below the price; nothing is deducted.
            panelPurchaseAfter.SetActive(true);
        }
    }

    #region EXTRAS
    public void SELECT_THIS() {
        // The same index is stored as both sword and gun, which keeps the two selections in step.
        playerPrefz.setCurrentSword(currentItem);
        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.VehicleSelect, currentItem + 1);

        playerPrefz.setCurrentGun(currentItem);
        showItem(currentItem);
    }

    void Update() {

    }

    public void backButton() {
        for (int a = 0; a < listShop.Length; a++) {
            listShop[a].SetActive(false);
        }
    }

    // Video Reward Ad
    public void watchVideo() {
        // Returns early when no rewarded video is available, so nothing is logged.
        if (!GVAdsManager.instance.isRewardedAvailable()) { return; }

        GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.WatchVideoEarnCoins);
        // The callback grants the reward whatever adState it receives.
        GVAdsManager.instance.ShowRewardedVideo((adState, adTag) => {
            giveReward();
        });
    }

    public void giveReward() {
        playerPrefz.addCash(100);
        refreshCash();
    }

    public void PLAY_BUTTON() {
        SELECT_THIS();
        // The selection is saved before nextTask runs, so whatever nextTask triggers reads the new
        // choice.
        nextTask.Invoke();
    }

    public void zNextScene() {
        print(playerPrefz.getCurrentLevel(1));
        FindObjectOfType<levelSelection>().realPlay();
    }

    public void zNextShop() {
        for (int a = 0; a < nextShop.Length; a++) { nextShop[a].SetActive(true); }
    }

    public void buttonGallonRefreshold1() {
        for (int a = 0; a < GallonsParent.transform.childCount; a++) {
            if (playerPrefz.ITEMIsUnlocked(a)) {
                // Child 1 of each gallon entry is shown only while that item is locked.
                GallonsParent.GetChild(a).GetChild(1).gameObject.SetActive(false);
            } else { GallonsParent.GetChild(a).GetChild(1).gameObject.SetActive(true); }
        }
    }
    public void buttonGallonRefresh() {
    }
    public void buttonGallon(int i) {
            playerPrefz.setCurrentITEM(i);
            GVAnalyticsManager.instance.LogEvent(GVAnalyticsManager.GVAnalyticsEvent.GameModeSelected, i+1);
            GVAdsManager.instance.showChartboostInterstitial(GVAdsManager.GVCBLocation.LevelBtnClick);
            nextTask.Invoke();
    }
    #endregion
}
