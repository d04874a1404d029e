/*
 * Sells a healing potion: a button call spends gold and adds a random amount of hp to the shared
 * player data, behind a cooldown that counts down each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedPotion : MonoBehaviour {

    [SerializeField]
    private int min;
    [SerializeField]
    private int max;
    [SerializeField]
    private int redPotionPrice;

    [SerializeField]
    private GameObject redPotionEffect;

    [SerializeField]
    private float delayMax;

    public Text priceText;

    private float delayNow;

    private PlayerInformation info;

	// Use this for initialization
	void Start () {
        info = PlayerInformation.instance;
        delayNow = 0;
        priceText.text = redPotionPrice + "";
    }
	
	// Update is called once per frame
	void Update () {
        
        // The countdown has no floor, so once it passes zero it stays at or below zero and the
        // next use is allowed.
        delayNow -= Time.deltaTime;
    }

    public void UseRedPotion()
    {
        //일정량의 돈을 소모한다. 체력을 회복시킨다.
        if (info.gold >= redPotionPrice && delayNow <= 0 && !Player.control.isDied && info.hp >= 1)
        {
            delayNow = delayMax;
            info.gold -= redPotionPrice;

            // Integer Random.Range leaves out its upper bound, so max + 1 makes max reachable;
            // with min 10 and max 20 the heal is 10 to 20.
            int recovery = Random.Range(min, max + 1);
            PlayerInformation.instance.hp += recovery;

            // redPotion effect
            GameObject go = Instantiate(redPotionEffect, Player.instance.transform.position, Quaternion.identity);
            Destroy(go, 5f);
        }
    }
}
