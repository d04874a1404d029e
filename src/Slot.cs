/*
 * Fills a shop row from an Item and buys it on click. The handler picks a routine by item type;
 * each routine checks ownership and gold, takes the price, and adds the item to a per-type list in
 * PlayerInformation and to totalItems. Setup uses totalItems to disable rows that are already
 * owned. Skill books also record their magic and enable the matching magic bar button. Setup must
 * run before a click, since the handlers read the item it stores.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Slot : MonoBehaviour
{

    public Button buttonComponent;
    public Text nameText;
    public Image iconImage;
    public Text priceText;
    public Text descriptionText;

    private Item item;

    private PlayerInformation info;

    // Use this for initialization
    void Start()
    {
        // Start also runs CheckMagics, so on load any owned magic named like this row's item gets
        // its bar button enabled.
        buttonComponent.onClick.AddListener(handleClick);
        info = PlayerInformation.instance;
        CheckMagics();
    }

    //상점 좌측 셋업 부분
    public void Setup(Item currentItem, ShopScrollList currentScrolleList)
    {
        item = currentItem;

        // Korean systems show the Korean name and description, and every other language shows the
        // default text.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            nameText.text = item.itemName_Kor;
            descriptionText.text = item.itemDescription_Kor + "";
        }
        else
        {
            nameText.text = item.itemName;
            descriptionText.text = item.itemDescription + "";
        }

        iconImage.sprite = item.itemIcon;

        priceText.text = item.itemPrice + "";

        // The button is set clickable first and then disabled only when totalItems already holds
        // this item, so a bought item shows as unavailable.
        buttonComponent.interactable = true;

        if (PlayerInformation.instance.totalItems.Contains(item))
        {
            buttonComponent.interactable = false;
        }

    }

    // 아이템 종류에 따른 구매 처리 부분
    public void handleClick()
    {
        // Types without a case, such as Helmet, Armor, Cape, Boots, Money and Potion, do nothing
        // on click.
        switch (item.itemType)
        {
            case ItemType.Arrow :
                BuyArrow();
                break;
            case ItemType.PassArrow:
                BuyPassArrow();
                break;
            case ItemType.Bow :
                BuyBow();
                break;
            case ItemType.Transform :
                BuyTransform();
                break;
            case ItemType.SkillBook:
                BuyMagic();
                break;
        }
    }

    //활 구매
    private void BuyBow()
    {

        List<Item> where = PlayerInformation.instance.bows;

        int price = item.itemPrice;

        // Bows do not go through BuyItem but take the same steps: deduct gold, record the item in
        // bows and totalItems, and disable the button.
        if (!where.Contains(item) && info.gold >= price)
        {
            info.gold -= price;
            where.Add(item);
            AddToTotalItems(item);
            buttonComponent.interactable = false;
        }
    }

    private void BuyArrow()
    {
        List<Item> where = PlayerInformation.instance.arrows;


        if (!where.Contains(item) && info.gold >= item.itemPrice)
        {
            // where and info.arrows are the same list, because info is PlayerInformation.instance,
            // set in Start.
            BuyItem(item.itemPrice, info.arrows);
        }
    }

    private void BuyPassArrow()
    {
        List<Item> where = PlayerInformation.instance.passArrows;

        if (!where.Contains(item) && info.gold >= item.itemPrice)
        {
            BuyItem(item.itemPrice, info.passArrows);
            // Each pass arrow bought raises the enemy cap by MaxEnemyNumbers.addition.
            EnemyMaker.instance.maxNumberOfEnemy += MaxEnemyNumbers.addition;
        }
    }

    private void BuyTransform()
    {
        if (item.controller != null && info.gold >= item.itemPrice)
        {
            // The controller is stored so that TransformSlot can enable this form; it checks both
            // controllers and transforms.
            info.controllers.Add(item.controller);
            BuyItem(item.itemPrice, info.transforms);
        }
    }
    //아이템 구매
    private void BuyItem(int price, List<Item> where)
    {
        // If this gold check fails, nothing is recorded and the button stays clickable.
        if (info.gold >= item.itemPrice)
        {
            info.gold -= item.itemPrice;
            buttonComponent.interactable = false;
            where.Add(item);

            AddToTotalItems(item);
        }
    }

    // 스킬북 구매
    private void BuyMagic()
    {
        // Ownership is judged by the magic rather than the book, so the same magic cannot be
        // bought twice.
        if (!info.magics.Contains(item.magic) && info.gold >= item.itemPrice)
        {
            BuyItem(item.itemPrice, info.magicBooks);
            info.magics.Add(item.magic);
            CheckMagics();
        }
    }

    //구매한 아이템을 모든 아이템 리스트에 넣는다.
    private void AddToTotalItems(Item item)
    {
        List<Item> totalItems = PlayerInformation.instance.totalItems;
        totalItems.Add(item);
    }


    //마법바에 매직sprite가 있다면 아직 구매한 마법은 interactable true로 변경한다.
    private void CheckMagics()
    {
        // A GameObject tagged MagicBar must exist, or reading its transform throws; its direct
        // children are the buttons scanned below.
        GameObject magicBar = GameObject.FindGameObjectWithTag("MagicBar");

        for (int i = 0; i < magicBar.transform.childCount; i++)
        {
            GameObject childMagicbar = magicBar.transform.GetChild(i).gameObject;
            MagicMpHp magicBarComponent = childMagicbar.GetComponent<MagicMpHp>();
            Button magicBarbutton = childMagicbar.GetComponent<Button>();

            // 마법바에서 MagicMpHp Component를 가진 GameObject의 magic.magicName과 
            // 선택된 아이템의 이름이 같다면 버튼을 활성화 한다.
            // Only a magic the player owns is enabled, also when Start runs this for a book not bought.
            if (magicBarComponent != null && item.itemName == magicBarComponent.magic.magicName && magicBarbutton != null
                && info.magics.Contains(magicBarComponent.magic))
            {
                magicBarbutton.interactable = true;
            }
        }
    }


}
