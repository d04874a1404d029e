/*
 * A button toggles the game between running and paused through Time.timeScale and swaps its
 * localized label to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartPauseGame : MonoBehaviour
{
    private Text text;
    private LocalizedText localizedText;

    private string startKey = "StartButtonText";
    private string pauseKey = "PauseButtonText";

    // Use this for initialization
    void Start()
    {
        text = transform.GetComponentInChildren<Text>();
        localizedText = GetComponentInChildren<LocalizedText>();
        SetStartPauseText();
    }

    //게임 시작 멈춤 버튼 기능

    public void StartOrPauseGame()
    {
        // Any scale other than 1, not only 0, counts as paused, so a click sets it back to 1.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
        SetStartPauseText();
    }

    //게임 시작, 멈춤 상태에 따른 텍스트 변경
    private void SetStartPauseText()
    {
        if (text != null)
        {
            // While the game runs the label offers pause, and while it is paused the label offers
            // start, so it always names the next action.
            if (Time.timeScale == 1)
            {
                localizedText.key = pauseKey;
            }
            else
            {
                localizedText.key = startKey;
            }
            print(LocalizationManager.instance == null);
            localizedText.RefreshText();
        }
    }
}
