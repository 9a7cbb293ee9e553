/*
 * Hat shop screen where the player browses hats by index, buys them with coins and equips them.
 * previewHatId starts at the saved active hat. Next and Previous step it, and UpdateUI redraws the
 * preview, name, coin count, price and button states from it. OnClickSelect equips an owned hat
 * immediately. For a hat that is not owned, it opens a confirmation dialog through
 * UIDialogController when the player can afford it, or a shortfall dialog when they cannot. Every
 * change to coins, ownership or the active hat is followed by SaveDataController.Save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvmeLin.Target;

public class UICustomizerController : MonoBehaviour {

    [Target]
    public Button buttonSelect;
    [Target]
    public Button buttonNext;
    [Target]
    public Button buttonPrevious;
    [Target]
    public Text textSelect;
    [Target]
    public Text textHatName;
    [Target]
    public Text textCoins;
    [Target]
    public Text textHatPrice;
    [Target]
    public Image imageCoinicon;
    
    public SolreVio.SoundControl.Sound swooshSound;
    public SolreVio.SoundControl.Sound equipHatSound;
    public SolreVio.SoundControl.Sound noFundsHatSound;
    public SolreVio.SoundControl.Sound purchaseHatSound;

    public VoiceLine voiceLineHello;
    public VoiceLine voiceLineExplanation;
    public VoiceLine voiceLineOpenBuyChoice;
    public VoiceLine voiceLineNoFunds;
    public VoiceLine voiceLineSwapItem;
    public VoiceLine voiceLineEquipItem;

    /// <summary>
    /// Index into Constants.HATNAMES and HATPRICES for the hat being previewed. It can differ from
    /// the saved active hat while browsing.
    /// </summary>
    int previewHatId;

    void Awake() {
        previewHatId = SaveDataController.activeHatId;
    }

    void Start() {
        UpdateUI();
        StartCoroutine(Hello());
    }

    /// <summary>
    /// Waits one real-time second, which is unaffected by timeScale, before the greeting and
    /// explanation lines.
    /// </summary>
    public IEnumerator Hello() {
        yield return new WaitForSecondsRealtime(1f);

        voiceLineHello.PlayVoiceLine();
        voiceLineExplanation.PlayVoiceLine();
    }

    void UpdateUI() {
        HatObjectController.INSTANCE.ActivateHatPreview(previewHatId);

        textHatName.text = Constants.HATNAMES[previewHatId];
        textCoins.text = SaveDataController.coins.ToString();

        // Disabling the buttons at either end keeps previewHatId within 0 to HATNAMES.Length - 1,
        // since OnClickNext and OnClickPrevious change it without clamping.
        buttonPrevious.interactable = (previewHatId > 0);
        buttonNext.interactable = (previewHatId < Constants.HATNAMES.Length - 1);

        // There are three states. An owned hat that is active shows "Actief" with Select disabled.
        // An owned hat that is not active shows "Gebruiken". A hat that is not owned shows "Kopen"
        // with its price and the coin icon.
        if (HatManager.IsHatPurchased(previewHatId)) {
            if (SaveDataController.activeHatId == previewHatId) {
                textSelect.text = "Actief";
                textHatPrice.text = string.Empty;
                imageCoinicon.gameObject.SetActive(false);
                buttonSelect.interactable = false;
            }
            else {
                textSelect.text = "Gebruiken";
                textHatPrice.text = string.Empty;
                imageCoinicon.gameObject.SetActive(false);
                buttonSelect.interactable = true;
            }
        }
        else {
            textSelect.text = "Kopen";
            textHatPrice.text = Constants.HATPRICES[previewHatId].ToString();
            imageCoinicon.gameObject.SetActive(true);
            buttonSelect.interactable = true;
        }
    }

    public void OnClickNext() {
        swooshSound.Play();
        previewHatId++;
        UpdateUI();

        voiceLineSwapItem.PlayVoiceLine();
    }
    
    public void OnClickPrevious() {
        swooshSound.Play();
        previewHatId--;
        UpdateUI();

        voiceLineSwapItem.PlayVoiceLine();
    }

    public void OnClickBack() {
        UILoadingController.LoadScene("Main", Constants.GetLevelName(Constants.LevelNameIndex.main));
    }

    public void OnClickSelect() {
        if (HatManager.IsHatPurchased(previewHatId)) {
            equipHatSound.Play();

            SaveDataController.activeHatId = previewHatId;
            SaveDataController.Save();
            UpdateUI();

            voiceLineEquipItem.PlayVoiceLine();
        }
        else {
            // Affordability is checked only here, before the dialog opens. The deduction in the
            // callback uses this captured price.
            int hatPrice = Constants.HATPRICES[previewHatId];

            if (SaveDataController.coins >= hatPrice) {
                voiceLineOpenBuyChoice.PlayVoiceLine(true);
                // The callback reads previewHatId when an option is picked. Index 0 is the first
                // option added ("Ja"), and any other index leaves everything unchanged.
                UIDialogController.Open(new TextDialog[] { new TextDialog(0, "Weet je zeker dat je " + Constants.HATNAMES[previewHatId] + " wilt kopen?", (int index) => {
                    if (index == 0) {
                        // For example, with 120 coins and a price of 100, the player is left with
                        // 20 coins and the hat is both owned and equipped.
                        SaveDataController.coins -= hatPrice;
                        SaveDataController.activeHatId = previewHatId;
                        HatManager.SetHatPurchased(previewHatId);
                        // Save runs after coins, active hat and ownership are all updated, so they
                        // are persisted together.
                        SaveDataController.Save();

                        purchaseHatSound.Play();

                        voiceLineEquipItem.PlayVoiceLine(true);
                        UpdateUI();
                    }
                }).AddOption("Ja").AddOption("Nee") });
            }
            else {
                voiceLineNoFunds.PlayVoiceLine(true);
                noFundsHatSound.Play();
                UIDialogController.Open(new TextDialog[]
                {
                    new TextDialog(0, "Oops! Je komt " + (hatPrice - SaveDataController.coins) + " diamantjes te kort om " + Constants.HATNAMES[previewHatId] + " te kopen."),
                    new TextDialog(0, "We kunnen gaan spelen om meer diamantjes te verzamelen.")
                });
            }
        }
    }
}
