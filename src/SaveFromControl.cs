/// <summary>
/// JSON snapshot of PlayerControl's flags, timers and controller name, written and read by
/// PlayerControl.
/// </summary>
[System.Serializable]
public class SaveFromControl
{
    public float animatorSpeed;
    public float magicDelayCurrnt;
    public bool isDied;
    public bool isFaster;
    public bool inHurricane;
    public float currentHurricaneTime;
    public bool isAttacking;
    public string currentControllerName;
}
