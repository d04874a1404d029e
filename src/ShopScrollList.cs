/*
 * Shows one shop category at a time as pooled slots under contentPanel. Switching category swaps
 * currentList, returns every slot to the pool, builds one slot per item and scrolls back to the
 * top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ShopScrollList : MonoBehaviour {
    public Transform contentPanel;
    public SimpleObjectPool slotObjectPool;

    public List<Item> bowList;
    public List<Item> transformList;
    public List<Item> arrowList;
    public List<Item> currentList;

    public List<Item> magicList;

    // Use this for initialization
    void Start () {
        // The shop opens on the bow list.
        currentList = bowList;
        RefreshDisplay();
    }

    public void RefreshDisplay()
    {
        RemoveSlots();
        AddSlots();
        ScrollToTop();
    }

    void AddSlots()
    {
        for (int i = 0; i < currentList.Count; i++)
        {
            Item newItem = currentList[i];
            var newSlot = slotObjectPool.GetObject();
            newSlot.transform.SetParent(contentPanel);
            Slot slot = newSlot.GetComponent<Slot>();
            slot.Setup(newItem, this);
            slot.transform.localScale = Vector3.one;
        }
    }

    void RemoveSlots()
    {
        // Each return removes a child from the panel, either by moving it under the pool or by
        // detaching it, so the loop ends.
        while (contentPanel.childCount > 0)
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            slotObjectPool.ReturnObject(toRemove);
        }
    }

    public void RefreshDisplayAsBowList()
    {
        currentList = bowList;
        RefreshDisplay();
    }

    public void RefreshDisplayAsArrowList()
    {
        currentList = arrowList;
        RefreshDisplay();
    }

    public void RefreshDisplayAsChangeList()
    {
        currentList = transformList;
        RefreshDisplay();
    }

    public void RefreshDisplayAsMagicList()
    {
        currentList = magicList;
        RefreshDisplay();
    }

    public void ScrollToTop()
    {
        ScrollRect scrollRect = gameObject.GetComponentInParent<ScrollRect>();
        // A normalized position of (0, 1) is the top-left corner, so the list shows from its first
        // entry.
        scrollRect.normalizedPosition = new Vector2(0, 1);
    }
}
