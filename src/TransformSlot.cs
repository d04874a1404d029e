/*
 * Shows a transformation item and, on click, charges its price, swaps the player's animator
 * controller for the item's, restarts the transform timer and sets transform damage. The button is
 * enabled only when the player already owns both the item and its controller.
 */
using UnityEngine;
using UnityEngine.UI;

//Transform-TransformScrollList 콘텐츠 Script
public class TransformSlot : MonoBehaviour
{
    public Text transformName;
    public Text transformPrice;
    public Image transformImage;
    public Button transformButtonComponent;

    Item item;

    PlayerInformation info;

    void Start()
    {
        transformButtonComponent = GetComponent<Button>();
        transformButtonComponent.onClick.AddListener(HandleClick);
        info = PlayerInformation.instance;
    }

    //TransformSlot 안의 셋업
    public void Setup(Item currentItem, TransformScrollList currentList)
    {
        // info is also fetched here because Setup can run before this slot's Start.
        info = PlayerInformation.instance;
        item = currentItem;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            transformName.text = currentItem.itemName_Kor;
        }
        else
        {
            transformName.text = currentItem.itemName;
        }

        // Best fit shrinks long names to a size between 10 and 13 points.
        transformName.resizeTextForBestFit = true;
        transformName.resizeTextMinSize = 10;
        transformName.resizeTextMaxSize = 13;

        transformPrice.text = currentItem.itemPrice + "";
        transformImage.sprite = currentItem.itemIcon;

        bool usable = info.controllers.Contains(currentItem.controller) && info.transforms.Contains(currentItem);
        print(item.itemName + " : " + usable);
        transformButtonComponent.interactable = usable;
    }

    void HandleClick()
    {
        TransformPlayer();
    }

    void TransformPlayer()
    {
        int price = item.itemPrice;

        PlayerControl pc = Player.control;
        // Each click charges again, even while the player is already transformed, and a dead
        // player cannot transform.
        if (info.gold >= price && !pc.isDied)
        {
            info.gold -= price;

            Animator anim = Player.instance.gameObject.GetComponent<Animator>();

            pc.currentControllerName = item.itemName;

            anim.runtimeAnimatorController = item.controller;

            // Refilling the rest time to the maximum restarts the transform duration.
            info.restTransformTime = info.transformMaxTime;

            info.transformDamage = item.itemPower;
        }
    }

}
