using UnityEngine;
using UnityEngine.UI;

public class StatesBar : MonoBehaviour {

    private PlayerInformation playerInfo;
    [SerializeField]
    private Image hpGage;
    [SerializeField]
    private Image greenGage;
    [SerializeField]
    private Image mpGage;
    [SerializeField]
    private Text hpText;
    [SerializeField]
    private Text greenText;
    [SerializeField]
    private Text mpText;

    // Use this for initialization
    void Start () {

        playerInfo = PlayerInformation.instance;
	}
	
	// Update is called once per frame
	void Update () {

        HandleBar();
    }

    /// <summary>
    /// hp and mp are cast to float to avoid integer division. For example, 30 / 100 gives 0.3
    /// rather than 0.
    /// </summary>
    private void HandleBar()
    {
        if (playerInfo != null)
        {
            // 이미지의 출력 비율 Health Update
            hpGage.fillAmount = (float)playerInfo.hp / playerInfo.hpMax;

            // Green Update 기획된 최대 출력시간 만큼 Green 지속 후 서서히 줄어드는 방식
            greenGage.fillAmount = playerInfo.fasterTimeRest / playerInfo.fasterTimeMax;

            //Mp Update
            mpGage.fillAmount = (float)playerInfo.mp / playerInfo.mpMax;

            // Text로 표시되는 health 와 green 시간
            hpText.text = string.Empty + playerInfo.hp + " / " + playerInfo.hpMax;
            // The int casts truncate, so 4.9 seconds left shows as 4.
            greenText.text = string.Empty + (int)playerInfo.fasterTimeRest + " / " + (int)playerInfo.fasterTimeMax + "sec";
            mpText.text = string.Empty + playerInfo.mp + " / " + playerInfo.mpMax;

        }
    }

}
