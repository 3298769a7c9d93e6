/*
 * Fills a scroll list with one row per achievement in Global.code.AllAchievement and gives
 * finished ones a claim button. Each row shows an icon, texts, coin and experience rewards, one
 * icon per reward item and a progress bar. Open and the claim handler both rebuild the whole list
 * through ShowContent, so a claimed row is redrawn in its received state.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAchievement : MonoBehaviour
{
    public ScrollRect AchiRect;
    public Transform AchiPrefab;
    public Transform ItemPrefab;

    public void Awake()
    {
        
    }

    public void Open()
    {
        ShowContent();
    }

    public void Close()
    {
        foreach (Transform child in AchiRect.content)
            Destroy(child.gameObject);
    }

    /// <summary>
    /// Rebuilds every row from scratch. The old rows are destroyed first, so repeated calls don't
    /// stack rows.
    /// </summary>
    void ShowContent()
    {
        foreach (Transform child in AchiRect.content)
        {
            Destroy(child.gameObject);
        }
        foreach (var item in Global.code.AllAchievement)
        {
            // The claim-button delegate below captures this copy, so each button acts on its own
            // achievement.
            var _item = item;
            var achiItem = Instantiate(AchiPrefab, AchiRect.content);
            achiItem.gameObject.SetActive(true);
            achiItem.Find("icon").GetComponent<Image>().sprite = _item.Icon;
            achiItem.Find("name").GetComponent<Text>().text = _item.Prefab.name;
            achiItem.Find("des").GetComponent<Text>().text = _item.Prefab.name + "_DES";
            achiItem.Find("rewardCoin/Text").GetComponent<Text>().text = _item.RewardCoin.ToString();
            achiItem.Find("rewardExp/Text").GetComponent<Text>().text = _item.RewardExp.ToString();
            foreach (var rewardItem in _item.RewardItems)
            {
                Instantiate(ItemPrefab, achiItem.Find("rewardItems/Scroll View").GetComponent<ScrollRect>().content);
                
            }
            achiItem.Find("rewardExp/Text").GetComponent<Text>().text = _item.RewardExp.ToString();
            // The fill is progress over goal: curNum 3 of MaxNum 10 gives 0.3. The float cast
            // makes this a fractional division.
            achiItem.Find("Scrollbar").GetComponent<Scrollbar>().size = (float)_item.curNum / _item.MaxNum;
            var btn = (achiItem.Find("receiveBtn").GetComponent<Button>());
            
            // Doing keeps the button disabled. Finish enables it only until the reward is
            // received. Any other state leaves the prefab's button as it is.
            switch (_item.curState)
            {
                case AchievementState.Doing:
                    btn.interactable = false;
                    break;
                case AchievementState.Finish:
                    if (_item.isReceived)
                    {
                        btn.interactable = false;
                        achiItem.Find("received").gameObject.SetActive(true);
                    }
                    else
                    {
                        achiItem.Find("received").gameObject.SetActive(false);
                        btn.interactable = true;
                        // Claiming marks the achievement received, pays coins and experience, and
                        // stores a fresh instance of each reward item. It then rebuilds the list.
                        btn.onClick.AddListener(delegate
                        {
                            _item.isReceived = true;
                            Global.code.AddMoney(_item.RewardCoin);
                            Global.code.playerGirl.AddExp(_item.RewardExp);
                            foreach (Item rewardItem in _item.RewardItems)
                                Global.code.uiInventory.AddItemToStorage(Utility.Instantiate(rewardItem.transform));
                            ShowContent();
                        });
                    }
                  
                    break;
                default:
                    
                    break;
            }
  

        }
    }
}
