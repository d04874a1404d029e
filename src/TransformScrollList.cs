/*
 * Lists the transformation items as slots on a content panel. Slot objects come from a pool and
 * are returned to it before each rebuild, which happens on Start and every time the object is
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;

//Transform 스크롤 리스트 Script
public class TransformScrollList : MonoBehaviour
{
    public SimpleObjectPool pool; // 재사용 1
    public Transform contentPanel;

    public List<Item> transformList;

    void Start()
    {
        RefreshDisplay();
    }

    private void OnEnable()
    {
        print("TransformScrollList : void OnEnable ()");
        RefreshDisplay();
    }

    public void RefreshDisplay()
    {
        RemoveSlots();
        AddTransformSlots();
    }

    //TransformScrollList 콘텐츠 생성
    private void AddTransformSlots()
    {
        for (int i = 0; i < transformList.Count; ++i)
        {
            Item item = transformList[i];
            GameObject newSlot = pool.GetObject(); // 재사용 2 
            newSlot.transform.SetParent(contentPanel);
            TransformSlot slot = newSlot.GetComponent<TransformSlot>();
            slot.Setup(item, this);

            // Scale is reset after reparenting so the slot is not resized by the panel's
            // transform.
            slot.transform.localScale = Vector3.one;

        }
    }

    //TransformScrollList 콘텐츠 삭제
    private void RemoveSlots()
    {
        // The loop always takes child 0, so ReturnObject must detach it from contentPanel or the
        // loop never ends.
        while (contentPanel.childCount > 0)
        {
            GameObject toRemove = contentPanel.GetChild(0).gameObject;
            pool.ReturnObject(toRemove); // 재사용 4
        }
    }
}
