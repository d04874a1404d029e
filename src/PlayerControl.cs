/*
 * Runs the player's combat actions and their persistence: it spawns arrows and bow sounds, applies
 * enemy damage, casts three spells, handles revival and saves or loads its own state as JSON.
 * Health, mana, experience and triple-arrow charges live on PlayerInformation.instance, and this
 * class reads and writes them directly. A change to a speed-related flag or timer, here or on
 * PlayerInformation, calls SetAnimatorSpeed, which recomputes the speed from every active bonus.
 * That call needs the animator, so Start assigns it before the first such setter runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// Animator speed presets; the code shown here reads only Slow, as the base speed.
/// </summary>
internal struct ShootTime
{
    public struct Slow
    {
        public static float animatorSpeed = 1.0F;
    }

    public struct Normal
    {
        public static float animatorSpeed = 2.0F;
    }

    public struct Fast
    {
        public static float animatorSpeed = 3.0F;
    }
}

public class PlayerControl : MonoBehaviour {
	public static PlayerControl instance;

	public GameObject[] arrows;
    public int arrowType;
	public GameObject blood;
    public AudioClip[] audioClips;
	private AudioSource audioSource;

	private Transform shootPoint;

	public Animator animator;
    public float _animatorSpeed = ShootTime.Slow.animatorSpeed;
    /// <summary>
    /// Starts at the Slow base of 1.0 and adds each active bonus. For example, with fasterValue 0.5
    /// while faster and hurricaneSpeed 1.0 during a hurricane, the result is 2.5. The hurricane
    /// bonus depends on currentHurricaneTime staying above zero.
    /// </summary>
    public float animatorSpeed
    {
        get
        {
            float animatorSpeed = ShootTime.Slow.animatorSpeed;

            if(isFaster)
            {
                animatorSpeed += PlayerInformation.instance.fasterValue;
            }
            if(currentHurricaneTime > 0)
            {
                animatorSpeed += hurricaneSpeed;
            }
            if(PlayerInformation.instance.tripleArrowFrom3To0 > 0)
            {
                animatorSpeed += PlayerInformation.instance.tripleArrowSpeed;
            }

            return animatorSpeed;
        }
    }
    private bool isAttacking = true;
    private float decreaseRate = 10;

    public float magicDelayMax;
    public float magicDelayCurrnt;

    public Button revivalButton;
    public GameObject revivalEffect;
    public GameObject bloodToSoulEffect;
    public bool _isDied;
    /// <summary>
    /// The setter also shows the revival button while the player is dead and hides it otherwise.
    /// </summary>
    public bool isDied
    {
        get
        {
            return _isDied;
        }
        set
        {
            _isDied = value;
            if (revivalButton != null)
            {
                revivalButton.gameObject.SetActive(isDied);
            }

        }
    }

    public bool _isFaster;
    public bool isFaster
    {
        get
        {
            return _isFaster;
        }
        set
        {
            _isFaster = value;
            SetAnimatorSpeed();
        }
    }

    //Hurricane
    public bool _inHurricane;
    public bool inHurricane
    {
        get
        {
            return _inHurricane;
        }
        set
        {
            _inHurricane = value;
            SetAnimatorSpeed();
        }
    }
    public float _currentHurricaneTime;
    /// <summary>
    /// When the timer reaches zero or below, the setter also turns the hurricane off. It refreshes
    /// the animator speed on every write, which Update does each frame.
    /// </summary>
    public float currentHurricaneTime
    {
        get
        {
            return _currentHurricaneTime;
        }
        set
        {
            _currentHurricaneTime = value;
            if (_currentHurricaneTime <= 0)
            {
                inHurricane = false;
            }
            SetAnimatorSpeed();
        }
    }
    public float maxHurricaneTime;
    public float hurricaneSpeed;

    public Magic tripleArrow;
    public Magic bloodToSoul;
    public Magic hurricane;

    public string currentControllerName;

    public GameObject tripleArrowEffect;
    public GameObject hurricaneEffect;

	/// <summary>
	/// Keeps the first instance across scene loads and destroys any later copy, so
	/// PlayerControl.instance always refers to a single object.
	/// </summary>
	void Awake()
	{
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        shootPoint = transform.Find("ShootPoint");
        // This must come before the next lines, because the inHurricane setter and LoadGame both
        // call SetAnimatorSpeed, which uses the animator.
        animator = Player.instance.gameObject.GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        animator.SetBool("Attack", isAttacking);
        inHurricane = false;
        LoadGame();
        SetAnimatorSpeed();
	}

	/// <summary>
	/// The spell cooldown and the hurricane timer count down in real seconds. Both can end slightly
	/// below zero.
	/// </summary>
	void Update () {
		if (magicDelayCurrnt > 0) {
			magicDelayCurrnt -= Time.deltaTime;
		}
        if(currentHurricaneTime > 0)
        {
            currentHurricaneTime -= Time.deltaTime;
        }
	}

    /// <summary>
    /// Saves when the app is paused and reloads the file when it resumes.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            Debug.Log("Paused");
            SaveGame();
        }
        else
        {
            Debug.Log("resumed");
            LoadGame();
        }
    }

    void OnApplicationQuit()
    {
        Debug.Log("Application ending after " + Time.time + " seconds");
        SaveGame();
    }

    public void SetAnimatorSpeed()
    {
        animator.SetFloat("speed", animatorSpeed);
        animator.speed = animatorSpeed;
    }

    /// <summary>
    /// Has no effect while dead. The hp setter only caps at hpMax, so hp can go negative. Any value
    /// below 1 stops the attack loop, but it does not set isDied.
    /// </summary>
    public void BeatenByEnemy(int damage)
    {
        if (!isDied)
        {
            GameObject bloodClone = Instantiate(blood, transform.position, Quaternion.identity);
            Destroy(bloodClone, 2);
            PlayerInformation.instance.hp -= damage;
            animator.SetInteger("hp", PlayerInformation.instance.hp);
            if (PlayerInformation.instance.hp < 1)
            {
                isAttacking = false;
                animator.SetBool("Attack", isAttacking);
            }
        }
    }

    //Magic
    public void ShootTripleArrow()
    {
        var playerInfo= PlayerInformation.instance;
        // A cast needs enough mp, a finished cooldown and a living player. The other two spells
        // check the same conditions and also check hp.
        if (playerInfo.mp >= tripleArrow.mp && magicDelayCurrnt <= 0 && !isDied)
        {
            GameObject effectClone = Instantiate(tripleArrowEffect, transform.position, Quaternion.identity);
            Destroy(effectClone, 2);
            magicDelayCurrnt = tripleArrow.delay;
            playerInfo.mp -= tripleArrow.mp;
            // Loads the charge count. MakeArrow uses up one charge per arrow, and the speed bonus
            // lasts while charges remain.
            playerInfo.tripleArrowFrom3To0 = playerInfo.tripleArrowShootingTimes;
        }
    }
    public void BloodToSoul()
    {
        PlayerInformation info= PlayerInformation.instance;
        if (info.hp >= bloodToSoul.hp && info.mp >= bloodToSoul.mp && magicDelayCurrnt <= 0 && !isDied)
        {
            magicDelayCurrnt = bloodToSoul.delay;
            GameObject effectClone = Instantiate(bloodToSoulEffect, transform.position, Quaternion.identity);
            Destroy(effectClone, 2);

            //set mp
            info.mp += 15;

            //set hp
            info.hp -= bloodToSoul.hp;

            //play
            animator.SetBool("Attack", false);
            // Stops attacking and plays the gesture. The EndGesture animation event switches
            // attacking back on.
            animator.SetTrigger("Gesture");
        }
    }

    //hurricane
    public void Hurricane()
    {
        var info = PlayerInformation.instance;
        if (info.hp >= hurricane.hp && info.mp >= hurricane.mp && magicDelayCurrnt <= 0 && !isDied)
        {
            //play
            GameObject effectClone = Instantiate(hurricaneEffect, transform.position, Quaternion.identity);
            Destroy(effectClone, 2);

            //set mp
            info.mp -= hurricane.mp;
            // Set before inHurricane so that the timer is positive and the speed bonus applies at
            // once.
            currentHurricaneTime = maxHurricaneTime;

            //player delay
            magicDelayCurrnt = hurricane.delay;

            inHurricane = true;
        }

    }

    //animation Event
    void EndGesture()
    {
        //set true
        animator.SetBool("Attack", true);
    }

	public void MakeArrow()
    {
        if (!isDied)
        {
            if (PlayerInformation.instance.tripleArrowFrom3To0 > 0)
            {
                PlayerInformation.instance.tripleArrowFrom3To0--;
            }


            // The prefab is picked by how many arrows the player has passed. For example, two
            // passed arrows select arrows[2], so the array needs at least passArrows.Count + 1
            // entries. The arrow spawns as a child of ShootPoint.
            Instantiate(arrows[PlayerInformation.instance.passArrows.Count], shootPoint);

            PlayBowSound();
        }
    }

    void PlayBowSound()
    {
        // The integer Random.Range excludes its upper bound, so any clip index can be picked.
        int randomNumber = Random.Range(0, audioClips.Length);
        AudioClip audioClip = audioClips[randomNumber];
        audioSource.clip = audioClip;
        audioSource.Play();
    }

    private void Die()
    {
        //no anything except wait revival button click
        isFaster = false;
        DecreaseExp();
        isDied = true;
        // Clearing the remaining boost time also makes the fasterTimeRest setter turn isFaster off
        // and refresh the speed.
        PlayerInformation.instance.fasterTimeRest = 0;
    }

    public void Revival()
    {
        if (isDied)
        {
            GameObject effectClone = Instantiate(revivalEffect, transform.position, Quaternion.identity);
            Destroy(effectClone, 2);
            PlayerInformation.instance.hp = PlayerInformation.instance.hpMax;
            PlayerInformation.instance.mp = PlayerInformation.instance.mpMax;
            isDied = false;
            isAttacking = true;
            // Reverting to the default controller also ends any transformation.
            animator.runtimeAnimatorController = PlayerInformation.instance.defaultController;
            animator.SetBool("Attack", isAttacking);
        }
    }

    void DecreaseExp()
    {
        var info = PlayerInformation.instance;
        float needed = info.neededExp;
        float current = info.currentExp;
        // Takes away a tenth of the current level's requirement, with a floor of zero. For
        // example, at level 2 the requirement is 150: 40 exp drops to 25, and 10 exp drops to 0.
        float decrease = needed / decreaseRate;
        current -= decrease;
        if (current < 0)
        {
            current = 0;
        }
        info.currentExp = current;
    }

    SaveFromControl CreateSaveGameObject()
    {
        SaveFromControl save = new SaveFromControl();
        //save
        save.animatorSpeed = animatorSpeed;
        save.magicDelayCurrnt = magicDelayCurrnt;
        save.isDied = isDied;
        save.isFaster = isFaster;
        save.inHurricane = inHurricane;
        save.currentHurricaneTime = currentHurricaneTime;
        save.isAttacking = isAttacking;
        save.currentControllerName = currentControllerName;

        return save;
    }

    public void SaveGame()
    {
        SaveFromControl save = CreateSaveGameObject();
        File.WriteAllText(Application.persistentDataPath + Path.control, JsonUtility.ToJson(save));
        Debug.Log("Game Control saved");
    }

    public void LoadGame()
    {
        // If the file is missing or its JSON is malformed, the method returns and the current
        // state stays unchanged.
        if (File.Exists(Application.persistentDataPath + Path.control))
        {
            SaveFromControl save = null;
            try
            {
                save = JsonUtility.FromJson<SaveFromControl>(File.ReadAllText(Application.persistentDataPath + Path.control));
            }
            catch (System.ArgumentException)
            {
            }
            if (save == null)
            {
                return;
            }

            //load
            magicDelayCurrnt = save.magicDelayCurrnt;
            // Each of these setters refreshes the animator speed from the loaded flags.
            isFaster = save.isFaster;
            inHurricane = save.inHurricane;
            currentHurricaneTime = save.currentHurricaneTime;
            isAttacking = save.isAttacking;
            isDied = save.isDied;
            if (isDied)
            {
                // A player saved as dead is revived at once on load. Revival resets the controller
                // to the default.
                Revival();
            }
            currentControllerName = save.currentControllerName;
            // The controller is restored after Revival so that its reset does not override a saved
            // transformation. "DefaultTransform" is the name SetDefaultTransform writes. If no
            // transform item matches the saved name, the controller stays as it is.
            if (currentControllerName != "DefaultTransform")
            {
                foreach (Item item in PlayerInformation.instance.transforms)
                {
                    if (item.itemName == currentControllerName)
                    {
                        animator.runtimeAnimatorController = item.controller;
                    }
                }
            }
        }
    }
}
