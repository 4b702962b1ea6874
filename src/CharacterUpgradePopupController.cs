/*
 * Shows what the current character needs for its next evolution and lets the player request it.
 * Once StartupManager reports the session ready, UpdateUI looks up the next
 * CharacterLevelEvolution and checks up to three required items against the player's currency
 * counts. It then maps each required item onto one of five prefab slots before filling labels,
 * icons, checkboxes and borders. The evolve button is enabled only when the character is at its
 * max level and every required item is held in sufficient quantity. Pressing it sends an
 * EvolveCharacterRequest and, on success, hides the popup and runs the scene model's success
 * callback.
 */
using System.Linq;
using ThriftProtocol;
using ThriftDataModel;
using UnityEngine;
using ThriftProtocol.Equipment;

public class CharacterUpgradePopupController : StandardPopupController
{

	public UILabel labelCharacterName;
	
	/// <summary>
	/// These parallel slot arrays are indexed 0 to 4, and SetEvolutionRequirement reads the same
	/// index from all five, so each needs an entry up to index 4 when three items are required.
	/// </summary>
	public UILabel[] itemNameLabels;
	public UILabel[] countLabels;
	public ItemIcon[] iconMaterials;
	public GameObject[] checkboxMaterials;
	public GameObject[] borderMaterials;
	
	/// <summary>
	/// These per-material references are chosen from the slot arrays by SetupUIElementReferences;
	/// they stay null until it runs, and also for materials it does not map.
	/// </summary>
	private UILabel labelItemName1, labelItemName2, labelItemName3;
	
	
	private UILabel labelMaterial1Count, labelMaterial2Count, labelMaterial3Count;
	
	public UILabel labelStarsCount;
	public UILabel labelCredits;

	private ItemIcon iconMaterial1, iconMaterial2, iconMaterial3;
	
	private GameObject checkboxMaterial1, checkboxMaterial2, checkboxMaterial3;
	
	private GameObject borderMaterial1, borderMaterial2, borderMaterial3;
	
	public ButtonController evolveButton;
	
	private ThriftProtocol.Character currCharacter;
	private CharacterLevelEvolution currCharacterEvolution;
	
	private bool hasMaterial1;
	private bool hasMaterial2;
	private bool hasMaterial3;

	/// <summary>
	/// Starts true and is only ever cleared, by SetupUIElementReferences when a required item is
	/// short; it gates the evolve button.
	/// </summary>
	private bool materialCondition = true;
	
	private Color materialAvailable;
	private Color materialNotAvailable;
	
	public override void Start ()
	{
	}
	public override void Awake()
	{
		base.Awake();
		
		// Byte colour components (0–255) are divided by 255 because Unity's Color takes values in
		// the 0–1 range.
		materialAvailable = new Color(97f/255f, 187f/255f, 53f/255f); //Get ful material color
		materialNotAvailable = new Color(88f/255f, 88f/255f, 88f/255f);
		
		Singleton<StartupManager>.Instance.Callback(() => SessionReadyCallback());
	}
	
	protected void SessionReadyCallback()
	{
		// Check for errors or weirdos first
		if (Singleton<UserProfileManager>.Instance.UserProfile == null) {
			// Show the failure popup
			StandardPopupDataModel popupDM = StandardPopupDataModel
			.Ok("Character load timeout", "Please retry", StandardPopupDataModel.StandarPopupType.Normal);
			
			PopupManager.Show(popupDM);	
		} else {
			this.UpdateUI();
		}
		
		
	}
	
	

	
	private void UpdateUI()
	{
		UserProfile profile = Singleton<UserProfileManager>.Instance.UserProfile;
		currCharacter  = profile.CurrentCharacter;
		
		// A null result means there is no further evolution; the method logs and returns, leaving
		// labels and the button as the prefab set them.
		currCharacterEvolution = PlayerInventory.GetNextCharacterEvolution(currCharacter);
		if (currCharacterEvolution == null) {
			Debug.LogError("Error: trying to update character evolve popup but no next evolution available");
			return;
		}
		
		ThriftDataModel.Character charDefData = Singleton<DataModelManager>.Instance.DataModel.Characters[currCharacter.DefinitionId];
		
		//Set Character name
		labelCharacterName.text = charDefData.CharacterName;
		
		//Fill UI Elements
		labelStarsCount.text = currCharacter.MaxLevel.ToString();
		
		// hasLevels is true once Level has reached MaxLevel, so level 20 of 20 tints the count
		// green and level 15 of 20 tints it red.
		if (!hasLevels(currCharacter)) {
			labelStarsCount.gameObject.GetComponent<UIWidget>().color = Color.red;
		} else {
			labelStarsCount.gameObject.GetComponent<UIWidget>().color = Color.green;
		}

		//Items:
		hasMaterial1 = CharacterHasItem(currCharacterEvolution.EvolutionItem1Id, currCharacterEvolution.EvolutionItem1Cost, currCharacterEvolution);
		hasMaterial2 = CharacterHasItem(currCharacterEvolution.EvolutionItem2Id, currCharacterEvolution.EvolutionItem2Cost, currCharacterEvolution);
		hasMaterial3 = CharacterHasItem(currCharacterEvolution.EvolutionItem3Id, currCharacterEvolution.EvolutionItem3Cost, currCharacterEvolution);
		
		// Must run after the three CharacterHasItem calls, because it reads the hasMaterial flags,
		// and before the calls below, which use the label, icon, checkbox and border fields it
		// assigns.
		SetupUIElementReferences(currCharacterEvolution);
		
		SetMaterialCountLabel(hasMaterial1, currCharacterEvolution.EvolutionItem1Id, currCharacterEvolution.EvolutionItem1Cost, labelMaterial1Count, labelItemName1);
		SetMaterialCountLabel(hasMaterial2, currCharacterEvolution.EvolutionItem2Id, currCharacterEvolution.EvolutionItem2Cost, labelMaterial2Count, labelItemName2);
		SetMaterialCountLabel(hasMaterial3, currCharacterEvolution.EvolutionItem3Id, currCharacterEvolution.EvolutionItem3Cost, labelMaterial3Count, labelItemName3);
		
		SetMaterialIcon(currCharacterEvolution.EvolutionItem1Id, iconMaterial1);
		SetMaterialIcon(currCharacterEvolution.EvolutionItem2Id, iconMaterial2);
		SetMaterialIcon(currCharacterEvolution.EvolutionItem3Id, iconMaterial3);
		
		// Only held materials get their checkbox shown and border tinted; unused slots (id -1)
		// always have a false flag, so their unassigned references are not touched here.
		UpdateCurrencyUI(hasMaterial1, ref checkboxMaterial1, ref borderMaterial1);
		UpdateCurrencyUI(hasMaterial2, ref checkboxMaterial2, ref borderMaterial2);
		UpdateCurrencyUI(hasMaterial3, ref checkboxMaterial3, ref borderMaterial3);

		if (!hasLevels(currCharacter) || !materialCondition) {
			evolveButton.Enable(false);
		} else {
			evolveButton.Enable(true);
		}
	}
	
	
	//We found out that we can have a maximum of 2 or 3 required items per evolution. This means that depending on
	//which items are available, we have to update the required UI elements coherently.
	//For example. if we have 2 items, we must use the ones that are in the highest position IE [1] and [3] (which translates into
	//evolutionItem1 and evolutionItem2
	private void SetupUIElementReferences(CharacterLevelEvolution evolution)
	{
		//get number of requested items to evolve
		int evolveItemsCount = 0;
		if (evolution.EvolutionItem1Id != -1) {
			evolveItemsCount++;
			if (!hasMaterial1) {
				materialCondition = false;
			}
		}
		if (evolution.EvolutionItem2Id != -1) {
			evolveItemsCount++;
			if (!hasMaterial2) {
				materialCondition = false;
			}
		}
		if (evolution.EvolutionItem3Id != -1) {
			evolveItemsCount++;
			if (!hasMaterial3) {
				materialCondition = false;
			}
		}
		
		// Materials sit centred in the five slots: one item uses slot 2, two use 1 and 3, three
		// use 2, 0 and 4 for materials 1, 2 and 3. With ids (5, 7, -1) the count is 2, so material
		// 1 uses index 1 and material 2 uses index 3. A count of zero still activates slot 2.
		if (evolveItemsCount == 2)
		{
			SetEvolutionRequirement(1, out labelMaterial1Count, out iconMaterial1, out borderMaterial1, out checkboxMaterial1, out labelItemName1);
			SetEvolutionRequirement(3, out labelMaterial2Count, out iconMaterial2, out borderMaterial2, out checkboxMaterial2, out labelItemName2);
		} else 
		{
			SetEvolutionRequirement(2, out labelMaterial1Count, out iconMaterial1, out borderMaterial1, out checkboxMaterial1, out labelItemName1);
			if (evolveItemsCount == 3)
			{
				SetEvolutionRequirement(0, out labelMaterial2Count, out iconMaterial2, out borderMaterial2, out checkboxMaterial2, out labelItemName2);
				SetEvolutionRequirement(4, out labelMaterial3Count, out iconMaterial3, out borderMaterial3, out checkboxMaterial3, out labelItemName3);
			}
		}
	}
	
	/// <summary>
	/// Hands back the slot's widgets through out parameters and activates the name, count, icon and
	/// border; the checkbox is left alone because UpdateCurrencyUI shows it only for held
	/// materials.
	/// </summary>
	private void SetEvolutionRequirement(int index, out UILabel count, out ItemIcon icon, out GameObject border, out GameObject checkbox, out UILabel name)
	{
		count = countLabels[index];
		icon = iconMaterials[index];
		checkbox = checkboxMaterials[index];
		border = borderMaterials[index];
		name = itemNameLabels[index];
		
		itemNameLabels[index].gameObject.SetActive(true);
		countLabels[index].gameObject.SetActive(true);
		iconMaterials[index].gameObject.SetActive(true);
		borderMaterials[index].gameObject.SetActive(true);
	}

	private bool hasLevels(ThriftProtocol.Character character)
	{
		if (character.Level < character.MaxLevel)
		{
			return false;	
		}
		return true;
	}
	
	/// <summary>
	/// Does nothing when the material is missing, so the checkbox and border keep their prefab
	/// state.
	/// </summary>
	private void UpdateCurrencyUI(bool hasMaterial, ref GameObject checkbox, ref GameObject widget)
	{
		if (hasMaterial) {
			checkbox.SetActive(true);
			widget.GetComponent<UIWidget>().color = materialAvailable;
		}
		
	}
	
	public override void OnLeftButton()
	{
		evolveButton.Enable(false);
		this.RequestCharacterEvolution();
	}
	
	
	public void RequestCharacterEvolution()
	{
		// Uses the evolution stored by UpdateUI, so UpdateUI must have found a next evolution
		// first.
		EvolveCharacterRequest request = new EvolveCharacterRequest {
			CharacterId = currCharacter.InstanceId,
			EvolutionCount = currCharacterEvolution.EvolutionCount
		};
		
		
		// Request a character evolution from the server
		InventoryHelpers.EvolveCharacter(request, () => {
			// The success handler reads the popup's data model at callback time as a
			// CharacterUpgradePopupSceneModel, and hides the popup before running its success
			// callback.
			CharacterUpgradePopupSceneModel sceneModel = PopupManager.CurrentPopupDM as CharacterUpgradePopupSceneModel;
			// Close the popup
			PopupManager.Hide(sceneModel);	
			sceneModel.callbackCharacterEvolutionSuccess();
		});
	}
	
	public override void OnRightButton()
	{
		base.Close();
	}
	
	
	
	
	
	/// <summary>
	/// Skips unused slots (id -1); otherwise resolves the item's asset name and bundle id and
	/// passes them, with display name and description, to the icon's
	/// ItemDescriptionButtonController.
	/// </summary>
	private void SetMaterialIcon(int itemId, ItemIcon icon) {
		if (itemId == -1) {
			return;
		}
		
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		Item charItemData = dataModel.Items[itemId];
		string iconName = charItemData.AssetName;
		int iconBundleId = dataModel.GetItemBundleId(charItemData);
		icon.GetComponent<ItemDescriptionButtonController>().SetDetails(iconName, iconBundleId, charItemData.DisplayName, charItemData.Description, null, null, null);
	}
	
	/// <summary>
	/// Writes "available/required": 3 held of 5 needed shows "3/5" in red, 6 of 5 shows "6/5" in
	/// green. The count is looked up by the item's Name, while the visible label shows DisplayName.
	/// </summary>
	private void SetMaterialCountLabel(bool hasMaterial, int itemId, int requiredItemCount, UILabel label, UILabel itemDisplayName) {
		if (itemId == -1) {
			return;
		}
		
		DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
		Item charItemData = dataModel.Items[itemId];
		
		string itemName = charItemData.Name;
		int availableItemCount = Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(itemName);

		itemDisplayName.text = charItemData.DisplayName;
		label.text = availableItemCount + "/" + requiredItemCount;
		if (availableItemCount >= requiredItemCount) {
			label.color = Color.green;
		} else {
			label.color = Color.red;
		}
		
	}
	
	/// <summary>
	/// Currency counts are keyed by item Name; holding exactly the required count counts as having
	/// the item, and an id of -1 returns false without any lookup.
	/// </summary>
	private bool CharacterHasItem(int itemId, int requiredItemCount, CharacterLevelEvolution currCharacterEvolution)
	{
		if (itemId == -1) {
			return false;
		}
		string itemName = Singleton<DataModelManager>.Instance.DataModel.Items[itemId].Name;
		int availableItemCount = Singleton<UserProfileManager>.Instance.UserProfile.GetCurrencyCount(itemName);
		
		Debug.Log("ItemID: " + itemId + ", ItemName: " + itemName + ", Available: " + availableItemCount + ", Required: " + requiredItemCount);

		if (availableItemCount >= requiredItemCount) {
			return true;
		}
		return false;
	}
}
