/*
 * Runs a garage screen where the player pages through five cars (indices 0–4), buys locked cars,
 * equips one, buys three levelled stat upgrades per car and picks options in four extra panels.
 * All progress lives in PlayerPrefs: Coin, CurrentCar, CarN ownership flags, CarNP1–P3 upgrade
 * levels, CarNU1–U4 chosen options and CarNUk_1/_2 owned-option flags, where a missing key reads
 * as 0. childIndex is the shared cursor every handler reads, and the navigation, buy and select
 * handlers call CarControll to rebuild the buttons. FixedUpdate redraws tabs, lock and arrows each
 * physics step, and Update slides the platforms and eases the stat bars.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI; 

public class GarageManager : MonoBehaviour
{
	/// <summary>
	/// Swatch colours for the first extra panel, three per car: car n uses entries 3n to 3n+2, so
	/// the inspector must supply at least 15 entries (indices 0–14). Car 2, for example, gets
	/// entries 6, 7 and 8.
	/// </summary>
	public Color[] colors;
	/// <summary>
	/// Target x coordinate of allPlatforms for each car, indexed by childIndex, so it needs five
	/// entries. Awake jumps straight to the entry and Update slides toward it.
	/// </summary>
	public float [] zValues;
	/// <summary>
	/// Parent whose children are the car platforms in car index order; each child must carry a
	/// TurnScript, and only the child matching childIndex has it enabled.
	/// </summary>
	public GameObject allPlatforms;
	/// <summary>
	/// In-memory copy of the Coin key. Purchase handlers write the key and then reread or assign
	/// this field, so the coin label and every affordability check see the new balance.
	/// </summary>
	public int playerCoin;
	/// <summary>
	/// Car stored under CurrentCar, which is the equipped car; CarControll compares it with the car
	/// on display to choose between the disabled in-use label and the selectable label.
	/// </summary>
	public int currentCarID;
	public GameObject selectButton;
	public GameObject BuyButton;
	public GameObject propertiesButton;
	public GameObject extraButton;
	/// <summary>
	/// extraPanel's children 0–3 are the four option panels and child 4 is the view they replace;
	/// its last child is also where DetailPanelControlls sets the preview images.
	/// </summary>
	public GameObject propertiesPanel;
	public GameObject extraPanel;
	/// <summary>
	/// 0 shows the properties panel and 1 the extra panel; FixedUpdate applies it every step, and
	/// any other value leaves both panels as they were.
	/// </summary>
	public int mode;
	/// <summary>
	/// Rewritten from playerCoin on every FixedUpdate, so handlers only need to change the field.
	/// </summary>
	public Text playerCointText;
	public GameObject [] cars;
	/// <summary>
	/// Car currently on display, kept in 0–4 by the navigation handlers. It selects the zValues
	/// entry, the Price fields, the PlayerPrefs key prefix and the resource folder number.
	/// </summary>
	public int childIndex;
	public float [] speeds;
	public float [] speeds2;
	public float [] speeds3;
	public float [] durability;
	public float [] quickness;
	/// <summary>
	/// Animated values shown by the fill bars; Update eases each toward its target field every
	/// frame.
	/// </summary>
	public float currentSpeed;
	public float currentDurability;
	public float currentQuickness;
	/// <summary>
	/// Stat values for the displayed car's stored upgrade levels, recomputed each frame in Update
	/// and shown directly in the stat texts.
	/// </summary>
	public float targetSpeed;
	public float targetDurability;
	public float targetQuickness;
	/// <summary>
	/// Level-3 values (value4) of the displayed car's three Price assets, refreshed each frame in
	/// Update.
	/// </summary>
	public float maxSpeed;
	public float maxDurability;
	public float maxQuickness;
	public Text speedText;
	public Text quicknessText;
	public Text durabilityText;
	/// <summary>
	/// upgrade1 drives the P1 level, which feeds targetSpeed; upgrade2 the P2 level, which feeds
	/// targetQuickness; upgrade3 the P3 level, which feeds targetDurability. Each child-0 label has
	/// the form prefix:price, which UpgradeItem parses back.
	/// </summary>
	public Button upgrade1;
	public Button upgrade2;
	public Button upgrade3;
	public GameObject targetCar;
	public Image speedImg;
	public Image durabilityImg;
	public Image quicknessImg;
	public GoogleAnalyticsV3 googleAnalytics;
	/// <summary>
	/// Extra panel (0–3) last opened by OpenDetailPanel; InnerPanelBuyEvent builds its keys and
	/// finds its price labels from this value, so OpenDetailPanel must run before any option button
	/// is pressed.
	/// </summary>
	private int innerPanelIndex;
	/// <summary>
	/// Per-car, per-stat tables: CarnPk serves car n's stat k. price1–price3 are the costs of
	/// raising the level from 0, 1 and 2, and value1–value4 are the stat's value at levels 0 to 3.
	/// </summary>
	public Price Car0P1;
	public Price Car0P2;
	public Price Car0P3;
	public Price Car1P1;
	public Price Car1P2;
	public Price Car1P3;
	public Price Car2P1;
	public Price Car2P2;
	public Price Car2P3;
	public Price Car3P1;
	public Price Car3P2;
	public Price Car3P3;
	public Price Car4P1;
	public Price Car4P2;
	public Price Car4P3;
	/// <summary>
	/// Arrow buttons that FixedUpdate hides at the ends of the index range.
	/// </summary>
	public GameObject leftButton;
	public GameObject rightButton;
	/// <summary>
	/// Replaced in Awake by the first child of the Canvas object, so an inspector assignment does
	/// not survive.
	/// </summary>
	public GameObject lockImage;
	/// <summary>
	/// Sound manager found on the SM object in Awake; the same object's child 1 carries an
	/// OtherSounds component used for a second click sound.
	/// </summary>
	private SoundManager SM;
	
	/// <summary>
	/// Restores the saved balance and equipped car and starts the display on the equipped car. The
	/// platforms are placed directly at the car's zValues position, so the scene opens without the
	/// slide Update would otherwise animate. currentCarID must be set here, before Start calls
	/// CarControll, because CarControll compares against it.
	/// </summary>
	void Awake(){
		lockImage = GameObject.Find("Canvas").transform.GetChild(0).gameObject;
		mode = 0;
		// A missing Coin or CurrentCar key reads as 0, so a fresh install starts with no coins and
		// car 0 on display.
		playerCoin = PlayerPrefs.GetInt("Coin");
		currentCarID = PlayerPrefs.GetInt("CurrentCar");
		childIndex = currentCarID;
		allPlatforms.transform.position = new Vector3(zValues[childIndex],allPlatforms.transform.position.y,allPlatforms.transform.position.z);
		// ChangeCarAnim also calls ChangeMode(0), which closes every option panel and returns to
		// the properties tab.
		ChangeCarAnim();
		SM = GameObject.Find("SM").GetComponent<SoundManager>();
	}
	
	/// <summary>
	/// Re-derives the upgrade buttons, tab visibility, coin label, lock overlay and arrow
	/// visibility from the fields and PlayerPrefs on every physics step, so handlers only have to
	/// change state, not these widgets.
	/// </summary>
	void FixedUpdate(){
		// Run every step so upgrade prices and affordability follow playerCoin after any purchase
		// without an explicit refresh.
		SetPropertyButtons();
		
		// The tab button for the view already shown is disabled, so the active tab cannot be
		// pressed again.
		if(mode == 0){
			propertiesPanel.gameObject.SetActive(true);
			extraPanel.gameObject.SetActive(false);
			propertiesButton.GetComponent<Button>().interactable = false;
			extraButton.GetComponent<Button>().interactable = true;
		}else if(mode == 1){
			propertiesPanel.gameObject.SetActive(false);
			extraPanel.gameObject.SetActive(true);
			propertiesButton.GetComponent<Button>().interactable = true;
			extraButton.GetComponent<Button>().interactable = false;
		}
		
		playerCointText.text = playerCoin.ToString();
		// Car 0 never shows the lock; cars 1–4 show it while their CarN ownership key is 0, which
		// includes a key that was never written.
		switch(childIndex){
			case 0:
				lockImage.SetActive(false);
			break;
			case 1:
				if(PlayerPrefs.GetInt("Car1") == 0){
					lockImage.SetActive(true);
				}else{
					lockImage.SetActive(false);
				}
			break;
			case 2:
				if(PlayerPrefs.GetInt("Car2") == 0){
					lockImage.SetActive(true);
				}else{
					lockImage.SetActive(false);
				}
			break;
			case 3:
				if(PlayerPrefs.GetInt("Car3") == 0){
					lockImage.SetActive(true);
				}else{
					lockImage.SetActive(false);
				}
			break;
			case 4:
				if(PlayerPrefs.GetInt("Car4") == 0){
					lockImage.SetActive(true);
				}else{
					lockImage.SetActive(false);
				}
			break;
		}
		
		// The ends of the list hide the arrow that would go past them. Left raises the index, so at
		// index 4 only right stays, and at index 0 only left stays.
		if(childIndex == 4){
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(true);
		}else if(childIndex == 0){
			leftButton.gameObject.SetActive(true);
			rightButton.gameObject.SetActive(false);
		}else{
			leftButton.gameObject.SetActive(true);
			rightButton.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Raises childIndex by one, stopping at 4. The OtherSounds click plays only when the index
	/// actually changes, while the SM sound and the refresh run on every press, so at index 4 the
	/// same view is rebuilt unchanged.
	/// </summary>
	public void LeftButtonClick(){
		if(childIndex <4){
			childIndex+=1;
			GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);
		}
		// ChangeCarAnim resets the tab and the spinning platform, then CarControll rebuilds the
		// buy, select and panel buttons for the new car; the slide itself happens in Update.
		ChangeCarAnim();
		CarControll(childIndex);
		SM.PlaySound(0);
	}
	
	/// <summary>
	/// Mirror of LeftButtonClick: lowers childIndex by one, not below 0, with the same sound rule
	/// and the same refresh.
	/// </summary>
	public void RightButtonClick(){
		if(childIndex >0){
			childIndex-=1;
			GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);
		}
		ChangeCarAnim();
		CarControll(childIndex);
		SM.PlaySound(0);
	}
	
	/// <summary>
	/// Buys the next level of stat index (1, 2 or 3) for the displayed car. The price is not looked
	/// up in the Price assets but read back from the chosen button's label, which
	/// SetPropertyButtons writes as prefix:price; a label ending in :250 yields 250 through
	/// Split(':')[1]. The coin is deducted through PlayerPrefs and playerCoin reloaded from it,
	/// then the CarnPk level is raised by one while it is below 3.
	/// </summary>
	public void UpgradeItem(int index){
		// The click plays before any check, so it sounds even when the purchase is refused.
		GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);
		switch(index){
			case 1:
				switch(childIndex){
					case 0:
						 // The check and the deduction parse the same label; both see the text as
						 // it was at click time, because SetPropertyButtons only rewrites it on
						 // the next FixedUpdate.
						 if(playerCoin >= int.Parse(upgrade1.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade1.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							// Reloading from PlayerPrefs keeps playerCoin equal to the stored
							// balance.
							playerCoin = PlayerPrefs.GetInt("Coin");
							// Levels stop at 3, the level SetPropertyButtons shows as the maximum
							// and disables.
							if(PlayerPrefs.GetInt("Car0P1") < 3){
								PlayerPrefs.SetInt("Car0P1" , PlayerPrefs.GetInt("Car0P1") + 1);
							}
						}
					break;
					case 1:
						 if(playerCoin >= int.Parse(upgrade1.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade1.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car1P1") < 3){
								PlayerPrefs.SetInt("Car1P1" , PlayerPrefs.GetInt("Car1P1") + 1);
							}
						}
					break;
					case 2:
						 if(playerCoin >= int.Parse(upgrade1.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade1.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car2P1") < 3){
								PlayerPrefs.SetInt("Car2P1" , PlayerPrefs.GetInt("Car2P1") + 1);
							}
						}
					break;
					case 3:
						 if(playerCoin >= int.Parse(upgrade1.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade1.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car3P1") < 3){
								PlayerPrefs.SetInt("Car3P1" , PlayerPrefs.GetInt("Car3P1") + 1);
							}
						}
					break;
					case 4:
						 if(playerCoin >= int.Parse(upgrade1.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade1.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car4P1") < 3){
								PlayerPrefs.SetInt("Car4P1" , PlayerPrefs.GetInt("Car4P1") + 1);
							}
						}
						GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);
					break;
				}
			break;
			case 2:
				// Same flow for stat 2, using upgrade2's label and the CarnP2 keys.
				switch(childIndex){
					case 0:
						 if(playerCoin >= int.Parse(upgrade2.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade2.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car0P2") < 3){
								PlayerPrefs.SetInt("Car0P2" , PlayerPrefs.GetInt("Car0P2") + 1);
							}
						}
					break;
					case 1:
						 if(playerCoin >= int.Parse(upgrade2.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade2.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car1P2") < 3){
								PlayerPrefs.SetInt("Car1P2" , PlayerPrefs.GetInt("Car1P2") + 1);
							}
						}
					break;
					case 2:
						 if(playerCoin >= int.Parse(upgrade2.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade2.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car2P2") < 3){
								PlayerPrefs.SetInt("Car2P2", PlayerPrefs.GetInt("Car2P2") + 1);
							}
						}
					break;
					case 3:
						 if(playerCoin >= int.Parse(upgrade2.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade2.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car3P2") < 3){
								PlayerPrefs.SetInt("Car3P2" , PlayerPrefs.GetInt("Car3P2") + 1);
							}
						}
					break;
					case 4:
						 if(playerCoin >= int.Parse(upgrade2.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade2.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car4P2") < 3){
								PlayerPrefs.SetInt("Car4P2" , PlayerPrefs.GetInt("Car4P2") + 1);
							}
						}
					break;
				}
			break;
			case 3:
				// Same flow for stat 3, using upgrade3's label and the CarnP3 keys.
				switch(childIndex){
					case 0:
						 if(playerCoin >= int.Parse(upgrade3.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade3.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car0P3") < 3){
								PlayerPrefs.SetInt("Car0P3" , PlayerPrefs.GetInt("Car0P3") + 1);
							}
						}
					break;
					case 1:
						 if(playerCoin >= int.Parse(upgrade3.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade3.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car1P3") < 3){
								PlayerPrefs.SetInt("Car1P3" , PlayerPrefs.GetInt("Car1P3") + 1);
							}
						}
					break;
					case 2:
						 if(playerCoin >= int.Parse(upgrade3.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade3.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car2P3") < 3){
								PlayerPrefs.SetInt("Car2P3" , PlayerPrefs.GetInt("Car2P3") + 1);
							}
						}
					break;
					case 3:
						 if(playerCoin >= int.Parse(upgrade3.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade3.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car3P3") < 3){
								PlayerPrefs.SetInt("Car3P3" , PlayerPrefs.GetInt("Car3P3") + 1);
							}
						}
					break;
					case 4:
						 if(playerCoin >= int.Parse(upgrade3.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1])){
							PlayerPrefs.SetInt("Coin",playerCoin - int.Parse(upgrade3.transform.GetChild(0).GetComponent<Text>().text.Split(':')[1]));
							playerCoin = PlayerPrefs.GetInt("Coin");
							if(PlayerPrefs.GetInt("Car4P3") < 3){
								PlayerPrefs.SetInt("Car4P3" , PlayerPrefs.GetInt("Car4P3") + 1);
							}
						}
					break;
				}
			break;
		}
	}
	
	/// <summary>
	/// Shows extra panel index (0–3) and hides extraPanel child 4, the view the option panels
	/// replace, then fills the shown panel through CheckInnerPanel. The index is stored in
	/// innerPanelIndex for later buy events; any other index activates nothing but is still stored
	/// and passed on.
	/// </summary>
	public void OpenDetailPanel(int index){
		innerPanelIndex = index;
		GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);
		switch(index){
			case 0:
				extraPanel.transform.GetChild(index).gameObject.SetActive(true);
				extraPanel.transform.GetChild(4).gameObject.SetActive(false);
			break;
			case 1:
				extraPanel.transform.GetChild(index).gameObject.SetActive(true);
				extraPanel.transform.GetChild(4).gameObject.SetActive(false);
			break;
			case 2:
				extraPanel.transform.GetChild(index).gameObject.SetActive(true);
				extraPanel.transform.GetChild(4).gameObject.SetActive(false);
			break;
			case 3:
				extraPanel.transform.GetChild(index).gameObject.SetActive(true);
				extraPanel.transform.GetChild(4).gameObject.SetActive(false);
			break;
		}
		// Runs after activation so the labels match the stored choices every time the panel opens,
		// including the reopen done at the end of InnerPanelBuyEvent.
		CheckInnerPanel(index);
	}
	
	/// <summary>
	/// Updates the preview images on extraPanel's last child to show the displayed car's chosen
	/// option in each of the four categories. Image slots 0, 2, 4 and 6 match keys CarnU1 to
	/// CarnU4, each holding 0, 1 or 2; any other value leaves that slot's sprite unchanged. U1 and
	/// U4 use the shared Temp, Temp1 and Temp2 sprites, while U2 and U3 use per-car sprites under
	/// Store.
	/// </summary>
	public void DetailPanelControlls(){
		// The child is found by childCount - 1, so adding children to extraPanel after the preview
		// panel changes which object this updates.
		Transform childObj = extraPanel.transform.GetChild(extraPanel.transform.childCount-1).transform; // Get Inner Panel
		switch(childIndex){
			case 0:
				int u0Value1 = PlayerPrefs.GetInt("Car0U1");
				if(u0Value1 == 0){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				}else if (u0Value1 == 1){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				}else if (u0Value1 == 2){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
				}
				
				int u0Value2 = PlayerPrefs.GetInt("Car0U2");
				if(u0Value2 == 0){
					// Resource folders are numbered from 1 while childIndex starts at 0, and the
					// key and folder numbers are offset: car 0 with Car0U2 = 0 loads
					// Store/Car1/U1/u0, and CarnU3 loads from the U2 folder.
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u0");
				}else if (u0Value2 == 1){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u1");
				}else if (u0Value2 == 2){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u2");
				}
				
				int u0Value3 = PlayerPrefs.GetInt("Car0U3");
				if(u0Value3 == 0){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u0");
				}else if (u0Value3 == 1){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u1");
				}else if (u0Value3 == 2){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u2");
				}
				
				int u0Value4 = PlayerPrefs.GetInt("Car0U4");
				if(u0Value4 == 0){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				}else if (u0Value4 == 1){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				}else if (u0Value4 == 2){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
				}
			break;
			case 1:
				// Same mapping for car 1, with keys Car1U1–U4 and sprites from Store/Car2.
				int u1Value1 = PlayerPrefs.GetInt("Car1U1");
				if(u1Value1 == 0){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				}else if (u1Value1 == 1){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				}else if (u1Value1 == 2){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
				}
				
				int u1Value2 = PlayerPrefs.GetInt("Car1U2");
				if(u1Value2 == 0){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u0");
				}else if (u1Value2 == 1){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u1");
				}else if (u1Value2 == 2){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u2");
				}
				
				int u1Value3 = PlayerPrefs.GetInt("Car1U3");
				if(u1Value3 == 0){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u0");
				}else if (u1Value3 == 1){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u1");
				}else if (u1Value3 == 2){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u2");
				}
				
				int u1Value4 = PlayerPrefs.GetInt("Car1U4");
				if(u1Value4 == 0){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				}else if (u1Value4 == 1){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				}else if (u1Value4 == 2){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
				}
			break;
			case 2:
				// Same mapping for car 2, with keys Car2U1–U4 and sprites from Store/Car3.
				int u2Value1 = PlayerPrefs.GetInt("Car2U1");
				if(u2Value1 == 0){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				}else if (u2Value1 == 1){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				}else if (u2Value1 == 2){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
				}
				
				int u2Value2 = PlayerPrefs.GetInt("Car2U2");
				if(u2Value2 == 0){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u0");
				}else if (u2Value2 == 1){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u1");
				}else if (u2Value2 == 2){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u2");
				}
				
				int u2Value3 = PlayerPrefs.GetInt("Car2U3");
				if(u2Value3 == 0){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u0");
				}else if (u2Value3 == 1){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u1");
				}else if (u2Value3 == 2){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u2");
				}
				
				int u2Value4 = PlayerPrefs.GetInt("Car2U4");
				if(u2Value4 == 0){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				}else if (u2Value4 == 1){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				}else if (u2Value4 == 2){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
				}
			break;
			case 3:
				// Same mapping for car 3, with keys Car3U1–U4 and sprites from Store/Car4.
				int u3Value1 = PlayerPrefs.GetInt("Car3U1");
				if(u3Value1 == 0){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				}else if (u3Value1 == 1){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				}else if (u3Value1 == 2){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
				}
				
				int u3Value2 = PlayerPrefs.GetInt("Car3U2");
				if(u3Value2 == 0){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u0");
				}else if (u3Value2 == 1){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u1");
				}else if (u3Value2 == 2){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u2");
				}
				
				int u3Value3 = PlayerPrefs.GetInt("Car3U3");
				if(u3Value3 == 0){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u0");
				}else if (u3Value3 == 1){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u1");
				}else if (u3Value3 == 2){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u2");
				}
				
				int u3Value4 = PlayerPrefs.GetInt("Car3U4");
				if(u3Value4 == 0){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				}else if (u3Value4 == 1){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				}else if (u3Value4 == 2){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
				}
			break;
			case 4:
				// Same mapping for car 4, with keys Car4U1–U4 and sprites from Store/Car5.
				int u4Value1 = PlayerPrefs.GetInt("Car4U1");
				if(u4Value1 == 0){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				}else if (u4Value1 == 1){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				}else if (u4Value1 == 2){
					childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
				}
				
				int u4Value2 = PlayerPrefs.GetInt("Car4U2");
				if(u4Value2 == 0){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u0");
				}else if (u4Value2 == 1){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u1");
				}else if (u4Value2 == 2){
					childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u2");
				}
				
				int u4Value3 = PlayerPrefs.GetInt("Car4U3");
				if(u4Value3 == 0){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u0");
				}else if (u4Value3 == 1){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u1");
				}else if (u4Value3 == 2){
					childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u2");
				}
				
				int u4Value4 = PlayerPrefs.GetInt("Car4U4");
				if(u4Value4 == 0){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				}else if (u4Value4 == 1){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				}else if (u4Value4 == 2){
					childObj.GetChild(6).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
				}
			break;
		}
	}
	
	/// <summary>
	/// Handles the three option buttons of the open extra panel. Index 1 equips option 0, which is
	/// free; index 2 or 3 equips option 1 or 2 and charges for it the first time. Keys are built
	/// from childIndex and innerPanelIndex + 1, so with car 2 and panel 1 open, option 1 reads
	/// Car2U2_1 and writes Car2U2. A refused purchase changes no key but still refreshes the panel.
	/// </summary>
	public void InnerPanelBuyEvent(int index){
		Debug.Log("Panel Index: "+innerPanelIndex);
		// The panel OpenDetailPanel activated; its children 3 and 5 are the option 1 and option 2
		// buttons, whose child-0 text CheckInnerPanel sets to the bare price while the option is
		// unowned.
		Transform childObj = extraPanel.transform.GetChild(innerPanelIndex); // Get Inner Panel
		switch(index){
			case 1:
			  // Option 0 has no ownership flag and no price, so it can always be equipped.
			  PlayerPrefs.SetInt("Car"+childIndex+"U"+(innerPanelIndex+1),0);
			break;
			case 2:
				// An owned option is equipped without charge. Checking ownership first matters:
				// once owned, the label holds a word rather than digits, and int.Parse would throw
				// on it.
				if(PlayerPrefs.GetInt("Car"+childIndex+"U"+(innerPanelIndex+1)+"_1") == 1){
					PlayerPrefs.SetInt("Car"+childIndex+"U"+(innerPanelIndex+1),1);
				}else{
					if(playerCoin >= int.Parse(childObj.GetChild(3).GetChild(0).GetComponent<Text>().text)){
						playerCoin = playerCoin - int.Parse(childObj.GetChild(3).GetChild(0).GetComponent<Text>().text);
						// Coin is saved at once, and the _1 flag records ownership so later
						// presses take the free branch.
						PlayerPrefs.SetInt("Coin",playerCoin);
						PlayerPrefs.SetInt("Car"+childIndex+"U"+(innerPanelIndex+1),1);
						PlayerPrefs.SetInt("Car"+childIndex+"U"+(innerPanelIndex+1)+"_1",1);
					}
				}
			break;
			case 3:
				// Option 2 follows the same rule, with the _2 flag and the price on child 5.
				if(PlayerPrefs.GetInt("Car"+childIndex+"U"+(innerPanelIndex+1)+"_2") == 1){
					PlayerPrefs.SetInt("Car"+childIndex+"U"+(innerPanelIndex+1),2);
				}else{
					if(playerCoin >= int.Parse(childObj.GetChild(5).GetChild(0).GetComponent<Text>().text)){
						playerCoin = playerCoin - int.Parse(childObj.GetChild(5).GetChild(0).GetComponent<Text>().text);
						PlayerPrefs.SetInt("Coin",playerCoin);
						PlayerPrefs.SetInt("Car"+childIndex+"U"+(innerPanelIndex+1),2);
						PlayerPrefs.SetInt("Car"+childIndex+"U"+(innerPanelIndex+1)+"_2",1);
					}
				}
			break;
		}
		// The scene object named Car plus childIndex + 1 (Car3 for index 2) has the ModifyCheck on
		// its first child reapply the stored choices; then the previews and the panel labels are
		// rebuilt from the new keys.
		GameObject.Find("Car"+(childIndex+1)).gameObject.transform.GetChild(0).GetComponent<ModifyCheck>().CheckModifySettings();
		DetailPanelControlls();
		OpenDetailPanel(innerPanelIndex);
	}
	
	/// <summary>
	/// Fills extra panel index for the displayed car: first the three option visuals, then each
	/// option button's label and state. Each button starts interactable, and only the equipped
	/// option is disabled with the in-use label. Owned options get the select label, and unowned
	/// ones show their price as bare digits, which InnerPanelBuyEvent parses.
	/// </summary>
	public void CheckInnerPanel(int index){
		Transform childObj = extraPanel.transform.GetChild(index); // Get Inner Panel
		// Reset first because the same buttons are reused across cars and panels, and a disabled
		// state from an earlier fill would otherwise persist.
		childObj.GetChild(1).GetComponent<Button>().interactable = true;
		childObj.GetChild(3).GetComponent<Button>().interactable = true;
		childObj.GetChild(5).GetComponent<Button>().interactable = true;
		
		// Cases are 1-based (index + 1) while panels are 0-based: panel 0 sets swatch colours,
		// panels 1 and 2 load the per-car Store/Carn/U1 and U2 sprites, and panel 3 loads the
		// shared Temp sprites.
		switch(index+1){
			case 1:
			switch(childIndex){
				case 0:
					// Car n uses colors[3n] to colors[3n+2], applied to the first child image of
					// option buttons 0, 2 and 4.
					childObj.GetChild(0).GetChild(0).GetComponent<Image>().color = colors[0];
					childObj.GetChild(2).GetChild(0).GetComponent<Image>().color = colors[1];
					childObj.GetChild(4).GetChild(0).GetComponent<Image>().color = colors[2];
				break;
				case 1:
					childObj.GetChild(0).GetChild(0).GetComponent<Image>().color = colors[3];
					childObj.GetChild(2).GetChild(0).GetComponent<Image>().color = colors[4];
					childObj.GetChild(4).GetChild(0).GetComponent<Image>().color = colors[5];
				break;
				case 2:
					childObj.GetChild(0).GetChild(0).GetComponent<Image>().color = colors[6];
					childObj.GetChild(2).GetChild(0).GetComponent<Image>().color = colors[7];
					childObj.GetChild(4).GetChild(0).GetComponent<Image>().color = colors[8];
				break;
				case 3:
					childObj.GetChild(0).GetChild(0).GetComponent<Image>().color = colors[9];
					childObj.GetChild(2).GetChild(0).GetComponent<Image>().color = colors[10];
					childObj.GetChild(4).GetChild(0).GetComponent<Image>().color = colors[11];
				break;
				case 4:
					childObj.GetChild(0).GetChild(0).GetComponent<Image>().color = colors[12];
					childObj.GetChild(2).GetChild(0).GetComponent<Image>().color = colors[13];
					childObj.GetChild(4).GetChild(0).GetComponent<Image>().color = colors[14];
				break;
			}
			break;
			case 2:
				childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u0");
				childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u1");
				childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U1/u2");
			break;
			case 3:
				childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u0");
				childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u1");
				childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Store/Car"+(childIndex+1)+"/U2/u2");
			break;
			case 4:
				childObj.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp");
				childObj.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp1");
				childObj.GetChild(4).GetComponent<Image>().sprite = Resources.Load<Sprite>("Temp2");
			break;
		}
		
		// Prices follow one pattern by car index n: option 1 costs 100 + 20n and option 2 costs
		// 200 + 20n, so car 3 shows 160 and 260. A CarnUk key that was never written reads 0, so
		// option 0 starts as the equipped choice.
		switch(childIndex){
			case 0:
				if(PlayerPrefs.GetInt("Car0U"+(index+1)) == 0){
					childObj.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
					childObj.GetChild(1).GetComponent<Button>().interactable = false;
				}else{
					childObj.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
				}
				
				// Option 1 is marked in use only when it is both owned (_1 flag) and selected;
				// owned but unselected shows the select label and stays clickable.
				if(PlayerPrefs.GetInt("Car0U"+(index+1)+"_1") == 1){
					if(PlayerPrefs.GetInt("Car0U"+(index+1)) == 1){
						childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						childObj.GetChild(3).GetComponent<Button>().interactable = false;
					}else{
						childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					}
				}else{
					childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "100";
				}
				
				if(PlayerPrefs.GetInt("Car0U"+(index+1)+"_2") == 1){
					if(PlayerPrefs.GetInt("Car0U"+(index+1)) == 2){
						childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						childObj.GetChild(5).GetComponent<Button>().interactable = false;
					}else{
						childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					}
				}else{
					childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "200";
				}
			break;
			// Same rules for car 1, with prices 120 and 220.
			case 1:
				if(PlayerPrefs.GetInt("Car1U"+(index+1)) == 0){
					childObj.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
					childObj.GetChild(1).GetComponent<Button>().interactable = false;
				}else{
					childObj.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
				}
				
				if(PlayerPrefs.GetInt("Car1U"+(index+1)+"_1") == 1){
					if(PlayerPrefs.GetInt("Car1U"+(index+1)) == 1){
						childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						childObj.GetChild(3).GetComponent<Button>().interactable = false;
					}else{
						childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					}
				}else{
					childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "120";
				}
				
				if(PlayerPrefs.GetInt("Car1U"+(index+1)+"_2") == 1){
					if(PlayerPrefs.GetInt("Car1U"+(index+1)) == 2){
						childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						childObj.GetChild(5).GetComponent<Button>().interactable = false;
					}else{
						childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					}
				}else{
					childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "220";
				}
			break;
			// Same rules for car 2, with prices 140 and 240.
			case 2:
				if(PlayerPrefs.GetInt("Car2U"+(index+1)) == 0){
					childObj.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
					childObj.GetChild(1).GetComponent<Button>().interactable = false;
				}else{
					childObj.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
				}
				
				if(PlayerPrefs.GetInt("Car2U"+(index+1)+"_1") == 1){
					if(PlayerPrefs.GetInt("Car2U"+(index+1)) == 1){
						childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						childObj.GetChild(3).GetComponent<Button>().interactable = false;
					}else{
						childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					}
				}else{
					childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "140";
				}
				
				if(PlayerPrefs.GetInt("Car2U"+(index+1)+"_2") == 1){
					if(PlayerPrefs.GetInt("Car2U"+(index+1)) == 2){
						childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						childObj.GetChild(5).GetComponent<Button>().interactable = false;
					}else{
						childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					}
				}else{
					childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "240";
				}
			break;
			// Same rules for car 3, with prices 160 and 260.
			case 3:
				if(PlayerPrefs.GetInt("Car3U"+(index+1)) == 0){
					childObj.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
					childObj.GetChild(1).GetComponent<Button>().interactable = false;
				}else{
					childObj.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
				}
				
				if(PlayerPrefs.GetInt("Car3U"+(index+1)+"_1") == 1){
					if(PlayerPrefs.GetInt("Car3U"+(index+1)) == 1){
						childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						childObj.GetChild(3).GetComponent<Button>().interactable = false;
					}else{
						childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					}
				}else{
					childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "160";
				}
				
				if(PlayerPrefs.GetInt("Car3U"+(index+1)+"_2") == 1){
					if(PlayerPrefs.GetInt("Car3U"+(index+1)) == 2){
						childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						childObj.GetChild(5).GetComponent<Button>().interactable = false;
					}else{
						childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					}
				}else{
					childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "260";
				}
			break;
			// Same rules for car 4, with prices 180 and 280.
			case 4:
				if(PlayerPrefs.GetInt("Car4U"+(index+1)) == 0){
					childObj.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
					childObj.GetChild(1).GetComponent<Button>().interactable = false;
				}else{
					childObj.GetChild(1).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
				}
				
				if(PlayerPrefs.GetInt("Car4U"+(index+1)+"_1") == 1){
					if(PlayerPrefs.GetInt("Car4U"+(index+1)) == 1){
						childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						childObj.GetChild(3).GetComponent<Button>().interactable = false;
					}else{
						childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					}
				}else{
					childObj.GetChild(3).transform.GetChild(0).GetComponent<Text>().text = "180";
				}
				
				if(PlayerPrefs.GetInt("Car4U"+(index+1)+"_2") == 1){
					if(PlayerPrefs.GetInt("Car4U"+(index+1)) == 2){
						childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						childObj.GetChild(5).GetComponent<Button>().interactable = false;
					}else{
						childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					}
				}else{
					childObj.GetChild(5).transform.GetChild(0).GetComponent<Text>().text = "280";
				}
			break;
		}
	}
	
	/// <summary>
	/// Hides the four option panels and restores child 4, the view OpenDetailPanel hides, so
	/// extraPanel needs at least five children.
	/// </summary>
	public void CloseDetailPanel(){
		extraPanel.transform.GetChild(0).gameObject.SetActive(false);
		extraPanel.transform.GetChild(1).gameObject.SetActive(false);
		extraPanel.transform.GetChild(2).gameObject.SetActive(false);
		extraPanel.transform.GetChild(3).gameObject.SetActive(false);
		extraPanel.transform.GetChild(4).gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Sets the tab that FixedUpdate will show. Returning to the properties tab (0) closes any open
	/// option panel; any other mode refreshes the preview images for the displayed car.
	/// </summary>
	public void ChangeMode(int modeType){
		mode = modeType;
		if(modeType == 0){
			CloseDetailPanel();
		}else{
			DetailPanelControlls();
		}
	}
	
	/// <summary>
	/// Runs after every Awake, so SM and the saved state are ready. Logs the screen through the
	/// analytics component on the GAv3 object, rereads CurrentCar into childIndex as Awake did, and
	/// builds the buy and select buttons.
	/// </summary>
	void Start(){
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.LogScreen("Garage");
		childIndex = PlayerPrefs.GetInt("CurrentCar");
		CarControll(childIndex);
	}
	
	/// <summary>
	/// Loads Menu at once, without the mask and delay OpenScene uses.
	/// </summary>
	public void Back(){
		Application.LoadLevel("Menu");
		SM.PlaySound(0);
	}
	
	/// <summary>
	/// Unlocks the displayed car at the fixed price CarControll shows (300, 450, 650 or 1050 for
	/// cars 1–4), equips it and deducts the price. Affordability is decided in CarControll, which
	/// only makes the buy button interactable when playerCoin covers the price; car 0 has no case
	/// and leaves every key untouched.
	/// </summary>
	public void Buy(){
		GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);
		switch(childIndex){
			case 1:
				PlayerPrefs.SetInt("Car1",1);
				PlayerPrefs.SetInt("CurrentCar",1);
				PlayerPrefs.SetInt("Coin",playerCoin - 300);
			break;
			case 2:
				PlayerPrefs.SetInt("Car2",1);
				PlayerPrefs.SetInt("CurrentCar",2);
				PlayerPrefs.SetInt("Coin",playerCoin - 450);
			break;
			case 3:
				PlayerPrefs.SetInt("Car3",1);
				PlayerPrefs.SetInt("CurrentCar",3);
				PlayerPrefs.SetInt("Coin",playerCoin - 650);
			break;
			case 4:
				PlayerPrefs.SetInt("Car4",1);
				PlayerPrefs.SetInt("CurrentCar",4);
				PlayerPrefs.SetInt("Coin",playerCoin - 1050);
			break;
		}
		// Both fields are reloaded before CarControll, so the rebuilt controls show the car as
		// owned and in use and the coin label shows the reduced balance.
		playerCoin = PlayerPrefs.GetInt("Coin");
		currentCarID = PlayerPrefs.GetInt("CurrentCar");
		CarControll(childIndex);
	}

	/// <summary>
	/// Equips the displayed car by storing childIndex as CurrentCar (only 0–4 are written), then
	/// rebuilds the controls so the select button shows the in-use state.
	/// </summary>
	public void SelectCar()
	{
		SM.PlaySound(0);
		switch(childIndex){
			case 0:
				PlayerPrefs.SetInt("CurrentCar",0);
			break;
			case 1:
				PlayerPrefs.SetInt("CurrentCar",1);
			break;
			case 2:
				PlayerPrefs.SetInt("CurrentCar",2);
			break;
			case 3:
				PlayerPrefs.SetInt("CurrentCar",3);
			break;
			case 4:
				PlayerPrefs.SetInt("CurrentCar",4);
			break;
		}
		currentCarID = PlayerPrefs.GetInt("CurrentCar");
		CarControll(childIndex);
	}
	
	/// <summary>
	/// Shows the extra tab button and the three upgrade buttons only for owned cars, with car 0
	/// counted as owned. The tab button is hidden first, so a carId outside 0–4 leaves it hidden
	/// while the upgrade buttons keep their previous state.
	/// </summary>
	public void PanelCheck(int carId)
	{
		extraButton.SetActive(false);
		switch(carId){
			case 0:
				extraButton.SetActive(true);
				upgrade1.gameObject.SetActive(true);
				upgrade2.gameObject.SetActive(true);
				upgrade3.gameObject.SetActive(true);
			break;
			case 1:
				if(PlayerPrefs.GetInt("Car1") == 0){
					extraButton.SetActive(false);
					upgrade1.gameObject.SetActive(false);
					upgrade2.gameObject.SetActive(false);
					upgrade3.gameObject.SetActive(false);
				}else{
					extraButton.SetActive(true);
					upgrade1.gameObject.SetActive(true);
					upgrade2.gameObject.SetActive(true);
					upgrade3.gameObject.SetActive(true);
				}
			break;
			case 2:
				if(PlayerPrefs.GetInt("Car2") == 0){
					extraButton.SetActive(false);
					upgrade1.gameObject.SetActive(false);
					upgrade2.gameObject.SetActive(false);
					upgrade3.gameObject.SetActive(false);
				}else{
					extraButton.SetActive(true);
					upgrade1.gameObject.SetActive(true);
					upgrade2.gameObject.SetActive(true);
					upgrade3.gameObject.SetActive(true);
				}
			break;
			case 3:
				if(PlayerPrefs.GetInt("Car3") == 0){
					extraButton.SetActive(false);
					upgrade1.gameObject.SetActive(false);
					upgrade2.gameObject.SetActive(false);
					upgrade3.gameObject.SetActive(false);
				}else{
					extraButton.SetActive(true);
					upgrade1.gameObject.SetActive(true);
					upgrade2.gameObject.SetActive(true);
					upgrade3.gameObject.SetActive(true);
				}
			break;
			case 4:
				if(PlayerPrefs.GetInt("Car4") == 0){
					extraButton.SetActive(false);
					upgrade1.gameObject.SetActive(false);
					upgrade2.gameObject.SetActive(false);
					upgrade3.gameObject.SetActive(false);
				}else{
					extraButton.SetActive(true);
					upgrade1.gameObject.SetActive(true);
					upgrade2.gameObject.SetActive(true);
					upgrade3.gameObject.SetActive(true);
				}
			break;
		}
	}
	
	/// <summary>
	/// Plays a click and starts a short coroutine so the transition mask is visible before the
	/// scene changes.
	/// </summary>
	public void OpenScene(string levelName){
		GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);
		StartCoroutine(OpenSceneDelay(levelName));
	}
	
	/// <summary>
	/// Activates the first child of the Mask object, waits 0.2 s of scaled time, then loads
	/// levelName; with a time scale of 0 the wait would not end.
	/// </summary>
	IEnumerator OpenSceneDelay(string levelName){
		GameObject.Find("Mask").transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel(levelName);
	}
	
	/// <summary>
	/// Sets the buy and select controls for carId. An unowned car shows only the buy button,
	/// labelled with its price and interactable when playerCoin reaches that price. An owned car,
	/// car 0 included, shows only the select button, disabled with the in-use label when carId
	/// equals currentCarID. PanelCheck runs first for the tab and upgrade buttons.
	/// </summary>
	public void CarControll(int carId)
	{
		PanelCheck(carId);
		switch(carId){
			case 0:
				selectButton.gameObject.SetActive(true);
				BuyButton.gameObject.SetActive(false);
				if(currentCarID == 0){
					selectButton.transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
					selectButton.GetComponent<Button>().interactable = false;
				}else{
					selectButton.transform.GetChild(0).GetComponent<Text>().text = "Kullan";
					selectButton.GetComponent<Button>().interactable = true;
				}
			break;
			case 1:
				// A CarN key of 0, including one never written, means not owned; Buy sets it to 1.
				if(PlayerPrefs.GetInt("Car1") == 0){
					BuyButton.transform.GetChild(0).GetComponent<Text>().text = "Satın Al:300";
					BuyButton.gameObject.SetActive(true);
					selectButton.gameObject.SetActive(false);
					// With 299 coins the 300-coin buy button stays visible but disabled; at 300 it
					// becomes active.
					if(playerCoin >= 300){
						BuyButton.GetComponent<Button>().interactable = true;
					}else{
						BuyButton.GetComponent<Button>().interactable = false;
					}
				}else{
					selectButton.gameObject.SetActive(true);
					BuyButton.gameObject.SetActive(false);
					if(currentCarID == 1){
						selectButton.transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						selectButton.GetComponent<Button>().interactable = false;
					}else{
						selectButton.transform.GetChild(0).GetComponent<Text>().text = "Kullan";
						selectButton.GetComponent<Button>().interactable = true;
					}
				}
			break;
			case 2:
				if(PlayerPrefs.GetInt("Car2") == 0){
					BuyButton.transform.GetChild(0).GetComponent<Text>().text = "Satın Al:450";
					BuyButton.gameObject.SetActive(true);
					selectButton.gameObject.SetActive(false);
					if(playerCoin >= 450){
						BuyButton.GetComponent<Button>().interactable = true;
					}else{
						BuyButton.GetComponent<Button>().interactable = false;
					}
				}else{
					selectButton.gameObject.SetActive(true);
					BuyButton.gameObject.SetActive(false);
					if(currentCarID == 2){
						selectButton.transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						selectButton.GetComponent<Button>().interactable = false;
					}else{
						selectButton.transform.GetChild(0).GetComponent<Text>().text = "Kullan";
						selectButton.GetComponent<Button>().interactable = true;
					}
				}
			break;
			case 3:
				if(PlayerPrefs.GetInt("Car3") == 0){
					BuyButton.transform.GetChild(0).GetComponent<Text>().text = "Satın Al:650";
					BuyButton.gameObject.SetActive(true);
					selectButton.gameObject.SetActive(false);
					if(playerCoin >= 650){
						BuyButton.GetComponent<Button>().interactable = true;
					}else{
						BuyButton.GetComponent<Button>().interactable = false;
					}
				}else{
					selectButton.gameObject.SetActive(true);
					BuyButton.gameObject.SetActive(false);
					if(currentCarID == 3){
						selectButton.transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						selectButton.GetComponent<Button>().interactable = false;
					}else{
						selectButton.transform.GetChild(0).GetComponent<Text>().text = "Kullan";
						selectButton.GetComponent<Button>().interactable = true;
					}
				}
			break;
			case 4:
				if(PlayerPrefs.GetInt("Car4") == 0){
					BuyButton.transform.GetChild(0).GetComponent<Text>().text = "Satın Al:1050";
					BuyButton.gameObject.SetActive(true);
					selectButton.gameObject.SetActive(false);
					if(playerCoin >= 1050){
						BuyButton.GetComponent<Button>().interactable = true;
					}else{
						BuyButton.GetComponent<Button>().interactable = false;
					}
				}else{
					selectButton.gameObject.SetActive(true);
					BuyButton.gameObject.SetActive(false);
					if(currentCarID == 4){
						selectButton.transform.GetChild(0).GetComponent<Text>().text = "Kullanılıyor";
						selectButton.GetComponent<Button>().interactable = false;
					}else{
						selectButton.transform.GetChild(0).GetComponent<Text>().text = "Kullan";
						selectButton.GetComponent<Button>().interactable = true;
					}
				}
			break;
		}
	}
	
	/// <summary>
	/// For each of the displayed car's three stats, reads the stored level and sets the matching
	/// upgrade button. At level L from 0 to 2 the label becomes prefix:price(L+1), and the button
	/// is interactable only if playerCoin covers that price; level 3 shows the maximum label and is
	/// disabled. A level outside 0–3 leaves the button as it was.
	/// </summary>
	public void SetPropertyButtons()
	{
		switch(childIndex){
			case 0:
				// Car0P1 at level 1 means one purchase so far, so the button offers Car0P1.price2.
				switch(PlayerPrefs.GetInt("Car0P1")){
					case 0:
						if(playerCoin >= Car0P1.price1){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						// UpgradeItem splits this label on ':' to get the price, so the prefix
						// must contain no colon and the price must format as a whole number.
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car0P1.price1;
					break;
					case 1:
						if(playerCoin >= Car0P1.price2){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car0P1.price2;
					break;
					case 2:
						if(playerCoin >= Car0P1.price3){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car0P1.price3;
					break;
					case 3:
						upgrade1.interactable = false;
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
				
				switch(PlayerPrefs.GetInt("Car0P2")){
					case 0:
						if(playerCoin >= Car0P2.price1){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car0P2.price1;
					break;
					case 1:
						if(playerCoin >= Car0P2.price2){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car0P2.price2;
					break;
					case 2:
						if(playerCoin >= Car0P2.price3){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car0P2.price3;
					break;
					case 3:
						upgrade2.interactable = false;
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
				
				switch(PlayerPrefs.GetInt("Car0P3")){
					case 0:
						if(playerCoin >= Car0P3.price1){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car0P3.price1;
					break;
					case 1:
						if(playerCoin >= Car0P3.price2){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car0P3.price2;
					break;
					case 2:
						if(playerCoin >= Car0P3.price3){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car0P3.price3;
					break;
					case 3:
						upgrade3.interactable = false;
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
			break;
			// Same level-to-price logic for car 1, using Car1P1–Car1P3.
			case 1:
				switch(PlayerPrefs.GetInt("Car1P1")){
					case 0:
						if(playerCoin >= Car1P1.price1){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car1P1.price1;
					break;
					case 1:
						if(playerCoin >= Car1P1.price2){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car1P1.price2;
					break;
					case 2:
						if(playerCoin >= Car1P1.price3){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car1P1.price3;
					break;
					case 3:
						upgrade1.interactable = false;
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
				
				switch(PlayerPrefs.GetInt("Car1P2")){
					case 0:
						if(playerCoin >= Car1P2.price1){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car1P2.price1;
					break;
					case 1:
						if(playerCoin >= Car1P2.price2){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car1P2.price2;
					break;
					case 2:
						if(playerCoin >= Car1P2.price3){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car1P2.price3;
					break;
					case 3:
						upgrade2.interactable = false;
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
				
				switch(PlayerPrefs.GetInt("Car1P3")){
					case 0:
						if(playerCoin >= Car1P3.price1){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car1P3.price1;
					break;
					case 1:
						if(playerCoin >= Car1P3.price2){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car1P3.price2;
					break;
					case 2:
						if(playerCoin >= Car1P3.price3){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car1P3.price3;
					break;
					case 3:
						upgrade3.interactable = false;
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
			break;
			// Same level-to-price logic for car 2, using Car2P1–Car2P3.
			case 2:
				switch(PlayerPrefs.GetInt("Car2P1")){
					case 0:
						if(playerCoin >= Car2P1.price1){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car2P1.price1;
					break;
					case 1:
						if(playerCoin >= Car2P1.price2){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car2P1.price2;
					break;
					case 2:
						if(playerCoin >= Car2P1.price3){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car2P1.price3;
					break;
					case 3:
						upgrade1.interactable = false;
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
				
				switch(PlayerPrefs.GetInt("Car2P2")){
					case 0:
						if(playerCoin >= Car2P2.price1){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car2P2.price1;
					break;
					case 1:
						if(playerCoin >= Car2P2.price2){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car2P2.price2;
					break;
					case 2:
						if(playerCoin >= Car2P2.price3){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car2P2.price3;
					break;
					case 3:
						upgrade2.interactable = false;
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
				
				switch(PlayerPrefs.GetInt("Car2P3")){
					case 0:
						if(playerCoin >= Car2P3.price1){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car2P3.price1;
					break;
					case 1:
						if(playerCoin >= Car2P3.price2){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car2P3.price2;
					break;
					case 2:
						if(playerCoin >= Car2P3.price3){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car2P3.price3;
					break;
					case 3:
						upgrade3.interactable = false;
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
			break;
			// Same level-to-price logic for car 3, using Car3P1–Car3P3.
			case 3:
				switch(PlayerPrefs.GetInt("Car3P1")){
					case 0:
						if(playerCoin >= Car3P1.price1){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car3P1.price1;
					break;
					case 1:
						if(playerCoin >= Car3P1.price2){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car3P1.price2;
					break;
					case 2:
						if(playerCoin >= Car3P1.price3){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car3P1.price3;
					break;
					case 3:
						upgrade1.interactable = false;
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
				
				switch(PlayerPrefs.GetInt("Car3P2")){
					case 0:
						if(playerCoin >= Car3P2.price1){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car3P2.price1;
					break;
					case 1:
						if(playerCoin >= Car3P2.price2){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car3P2.price2;
					break;
					case 2:
						if(playerCoin >= Car3P2.price3){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car3P2.price3;
					break;
					case 3:
						upgrade2.interactable = false;
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
				
				switch(PlayerPrefs.GetInt("Car3P3")){
					case 0:
						if(playerCoin >= Car3P3.price1){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car3P3.price1;
					break;
					case 1:
						if(playerCoin >= Car3P3.price2){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car3P3.price2;
					break;
					case 2:
						if(playerCoin >= Car3P3.price3){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car3P3.price3;
					break;
					case 3:
						upgrade3.interactable = false;
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
			break;
			// Same level-to-price logic for car 4, using Car4P1–Car4P3.
			case 4:
				switch(PlayerPrefs.GetInt("Car4P1")){
					case 0:
						if(playerCoin >= Car4P1.price1){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car4P1.price1;
					break;
					case 1:
						if(playerCoin >= Car4P1.price2){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car4P1.price2;
					break;
					case 2:
						if(playerCoin >= Car4P1.price3){
							upgrade1.interactable = true;
						}else{
							upgrade1.interactable = false;
						}
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car4P1.price3;
					break;
					case 3:
						upgrade1.interactable = false;
						upgrade1.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
				
				switch(PlayerPrefs.GetInt("Car4P2")){
					case 0:
						if(playerCoin >= Car4P2.price1){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car4P2.price1;
					break;
					case 1:
						if(playerCoin >= Car4P2.price2){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car4P2.price2;
					break;
					case 2:
						if(playerCoin >= Car4P2.price3){
							upgrade2.interactable = true;
						}else{
							upgrade2.interactable = false;
						}
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car4P2.price3;
					break;
					case 3:
						upgrade2.interactable = false;
						upgrade2.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
				
				switch(PlayerPrefs.GetInt("Car4P3")){
					case 0:
						if(playerCoin >= Car4P3.price1){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car4P3.price1;
					break;
					case 1:
						if(playerCoin >= Car4P3.price2){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car4P3.price2;
					break;
					case 2:
						if(playerCoin >= Car4P3.price3){
							upgrade3.interactable = true;
						}else{
							upgrade3.interactable = false;
						}
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Yükselt:"+Car4P3.price3;
					break;
					case 3:
						upgrade3.interactable = false;
						upgrade3.transform.GetChild(0).GetComponent<Text>().text = "Max";
					break;
				}
			break;
		}
	}
	
	/// <summary>
	/// Returns to the properties tab and makes only the displayed car's platform spin, by enabling
	/// its TurnScript and disabling every other. Platforms are matched to cars by child order, so
	/// allPlatforms' children must follow car index order.
	/// </summary>
	public void ChangeCarAnim(){
		ChangeMode(0);
		for(int i=0;i<allPlatforms.transform.childCount;i++){
			if(i == childIndex){
				allPlatforms.transform.GetChild(i).GetComponent<TurnScript>().enabled = true;
			}else{
				allPlatforms.transform.GetChild(i).GetComponent<TurnScript>().enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Each frame slides allPlatforms toward the displayed car, derives the stat targets from the
	/// stored upgrade levels, eases the bar values toward them and handles keyboard navigation.
	/// </summary>
	void Update(){
		// MoveTowards moves at most 50 units per second toward zValues[childIndex], so a 25-unit
		// gap closes in half a second without overshoot.
		allPlatforms.transform.position = Vector3.MoveTowards(allPlatforms.transform.position, new Vector3(zValues[childIndex],allPlatforms.transform.position.y,allPlatforms.transform.position.z), Time.deltaTime * 50);
		
		// Stat P1 maps to speed, P2 to quickness and P3 to durability; level 0–3 selects
		// value1–value4, and any other level keeps the previous frame's target.
		switch(childIndex){
			case 0:
				maxSpeed = Car0P1.value4;
				maxQuickness = Car0P2.value4;
				maxDurability = Car0P3.value4;
				if(PlayerPrefs.GetInt("Car0P1") == 0){
					targetSpeed = Car0P1.value1;
				}else if(PlayerPrefs.GetInt("Car0P1") == 1){
					targetSpeed = Car0P1.value2;
				}else if(PlayerPrefs.GetInt("Car0P1") == 2){
					targetSpeed = Car0P1.value3;
				}else if(PlayerPrefs.GetInt("Car0P1") == 3){
					targetSpeed = Car0P1.value4;
				}
				
				if(PlayerPrefs.GetInt("Car0P2") == 0){
					targetQuickness = Car0P2.value1;
				}else if(PlayerPrefs.GetInt("Car0P2") == 1){
					targetQuickness = Car0P2.value2;
				}else if(PlayerPrefs.GetInt("Car0P2") == 2){
					targetQuickness = Car0P2.value3;
				}else if(PlayerPrefs.GetInt("Car0P2") == 3){
					targetQuickness = Car0P2.value4;
				}
				
				if(PlayerPrefs.GetInt("Car0P3") == 0){
					targetDurability = Car0P3.value1;
				}else if(PlayerPrefs.GetInt("Car0P3") == 1){
					targetDurability = Car0P3.value2;
				}else if(PlayerPrefs.GetInt("Car0P3") == 2){
					targetDurability = Car0P3.value3;
				}else if(PlayerPrefs.GetInt("Car0P3") == 3){
					targetDurability = Car0P3.value4;
				}
			break;
			// Same derivation for car 1 from Car1P1–Car1P3.
			case 1:
				maxSpeed = Car1P1.value4;
				maxQuickness = Car1P2.value4;
				maxDurability = Car1P3.value4;
				if(PlayerPrefs.GetInt("Car1P1") == 0){
					targetSpeed = Car1P1.value1;
				}else if(PlayerPrefs.GetInt("Car1P1") == 1){
					targetSpeed = Car1P1.value2;
				}else if(PlayerPrefs.GetInt("Car1P1") == 2){
					targetSpeed = Car1P1.value3;
				}else if(PlayerPrefs.GetInt("Car1P1") == 3){
					targetSpeed = Car1P1.value4;
				}
				
				if(PlayerPrefs.GetInt("Car1P2") == 0){
					targetQuickness = Car1P2.value1;
				}else if(PlayerPrefs.GetInt("Car1P2") == 1){
					targetQuickness = Car1P2.value2;
				}else if(PlayerPrefs.GetInt("Car1P2") == 2){
					targetQuickness = Car1P2.value3;
				}else if(PlayerPrefs.GetInt("Car1P2") == 3){
					targetQuickness = Car1P2.value4;
				}
				
				if(PlayerPrefs.GetInt("Car1P3") == 0){
					targetDurability = Car1P3.value1;
				}else if(PlayerPrefs.GetInt("Car1P3") == 1){
					targetDurability = Car1P3.value2;
				}else if(PlayerPrefs.GetInt("Car1P3") == 2){
					targetDurability = Car1P3.value3;
				}else if(PlayerPrefs.GetInt("Car1P3") == 3){
					targetDurability = Car1P3.value4;
				}
			break;
			// Same derivation for car 2 from Car2P1–Car2P3.
			case 2:
				maxSpeed = Car2P1.value4;
				maxQuickness = Car2P2.value4;
				maxDurability = Car2P3.value4;
				if(PlayerPrefs.GetInt("Car2P1") == 0){
					targetSpeed = Car2P1.value1;
				}else if(PlayerPrefs.GetInt("Car2P1") == 1){
					targetSpeed = Car2P1.value2;
				}else if(PlayerPrefs.GetInt("Car2P1") == 2){
					targetSpeed = Car2P1.value3;
				}else if(PlayerPrefs.GetInt("Car2P1") == 3){
					targetSpeed = Car2P1.value4;
				}
				
				if(PlayerPrefs.GetInt("Car2P2") == 0){
					targetQuickness = Car2P2.value1;
				}else if(PlayerPrefs.GetInt("Car2P2") == 1){
					targetQuickness = Car2P2.value2;
				}else if(PlayerPrefs.GetInt("Car2P2") == 2){
					targetQuickness = Car2P2.value3;
				}else if(PlayerPrefs.GetInt("Car2P2") == 3){
					targetQuickness = Car2P2.value4;
				}
				
				if(PlayerPrefs.GetInt("Car2P3") == 0){
					targetDurability = Car2P3.value1;
				}else if(PlayerPrefs.GetInt("Car2P3") == 1){
					targetDurability = Car2P3.value2;
				}else if(PlayerPrefs.GetInt("Car2P3") == 2){
					targetDurability = Car2P3.value3;
				}else if(PlayerPrefs.GetInt("Car2P3") == 3){
					targetDurability = Car2P3.value4;
				}
			break;
			// Same derivation for car 3 from Car3P1–Car3P3.
			case 3:
				maxSpeed = Car3P1.value4;
				maxQuickness = Car3P2.value4;
				maxDurability = Car3P3.value4;
				if(PlayerPrefs.GetInt("Car3P1") == 0){
					targetSpeed = Car3P1.value1;
				}else if(PlayerPrefs.GetInt("Car3P1") == 1){
					targetSpeed = Car3P1.value2;
				}else if(PlayerPrefs.GetInt("Car3P1") == 2){
					targetSpeed = Car3P1.value3;
				}else if(PlayerPrefs.GetInt("Car3P1") == 3){
					targetSpeed = Car3P1.value4;
				}
				
				if(PlayerPrefs.GetInt("Car3P2") == 0){
					targetQuickness = Car3P2.value1;
				}else if(PlayerPrefs.GetInt("Car3P2") == 1){
					targetQuickness = Car3P2.value2;
				}else if(PlayerPrefs.GetInt("Car3P2") == 2){
					targetQuickness = Car3P2.value3;
				}else if(PlayerPrefs.GetInt("Car3P2") == 3){
					targetQuickness = Car3P2.value4;
				}
				
				if(PlayerPrefs.GetInt("Car3P3") == 0){
					targetDurability = Car3P3.value1;
				}else if(PlayerPrefs.GetInt("Car3P3") == 1){
					targetDurability = Car3P3.value2;
				}else if(PlayerPrefs.GetInt("Car3P3") == 2){
					targetDurability = Car3P3.value3;
				}else if(PlayerPrefs.GetInt("Car3P3") == 3){
					targetDurability = Car3P3.value4;
				}
			break;
			// Same derivation for car 4 from Car4P1–Car4P3.
			case 4:
				maxSpeed = Car4P1.value4;
				maxQuickness = Car4P2.value4;
				maxDurability = Car4P3.value4;
				if(PlayerPrefs.GetInt("Car4P1") == 0){
					targetSpeed = Car4P1.value1;
				}else if(PlayerPrefs.GetInt("Car4P1") == 1){
					targetSpeed = Car4P1.value2;
				}else if(PlayerPrefs.GetInt("Car4P1") == 2){
					targetSpeed = Car4P1.value3;
				}else if(PlayerPrefs.GetInt("Car4P1") == 3){
					targetSpeed = Car4P1.value4;
				}
				
				if(PlayerPrefs.GetInt("Car4P2") == 0){
					targetQuickness = Car4P2.value1;
				}else if(PlayerPrefs.GetInt("Car4P2") == 1){
					targetQuickness = Car4P2.value2;
				}else if(PlayerPrefs.GetInt("Car4P2") == 2){
					targetQuickness = Car4P2.value3;
				}else if(PlayerPrefs.GetInt("Car4P2") == 3){
					targetQuickness = Car4P2.value4;
				}
				
				if(PlayerPrefs.GetInt("Car4P3") == 0){
					targetDurability = Car4P3.value1;
				}else if(PlayerPrefs.GetInt("Car4P3") == 1){
					targetDurability = Car4P3.value2;
				}else if(PlayerPrefs.GetInt("Car4P3") == 2){
					targetDurability = Car4P3.value3;
				}else if(PlayerPrefs.GetInt("Car4P3") == 3){
					targetDurability = Car4P3.value4;
				}
			break;
		}
		
		// Lerp with deltaTime * 2 closes a fixed fraction of the gap each frame, about 3.3% at 60
		// frames per second, so after a car change the bars move toward the new targets gradually.
		currentSpeed = Mathf.Lerp(currentSpeed,targetSpeed,Time.deltaTime * 2);
		currentDurability = Mathf.Lerp(currentDurability,targetDurability,Time.deltaTime * 2);
		currentQuickness = Mathf.Lerp(currentQuickness,targetQuickness,Time.deltaTime * 2);
		
		// The texts show the target values immediately, while only the bars animate.
		speedText.text = "Hız: "+targetSpeed;
		quicknessText.text = "Takla: "+targetQuickness;
		durabilityText.text = "Yol Tutuş: "+targetDurability;
		
		// Fill divides by fixed scales, 140 for speed and 40 for the other two: a speed of 70
		// fills half the bar, and values above the scale show a full bar because fillAmount is
		// clamped to 0–1.
		speedImg.fillAmount = currentSpeed/140;
		durabilityImg.fillAmount = currentDurability/40;
		quicknessImg.fillAmount = currentQuickness/40;
		
		
		// Keyboard arrows repeat the button handlers' navigation and refresh without their sounds;
		// as with the buttons, the left arrow raises the index.
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
			if(childIndex < 4){
				childIndex+=1;
			}
			ChangeCarAnim();
			CarControll(childIndex);
		}
		if(Input.GetKeyDown(KeyCode.RightArrow)){
			if(childIndex >0){
				childIndex-=1;
			}
			ChangeCarAnim();
			CarControll(childIndex);
		}
	}
}
