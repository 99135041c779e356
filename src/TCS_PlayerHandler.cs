/*
 * Tracks a player vehicle's speed, battery energy and coin earnings during a run, and ends the run
 * through the gameplay handler. Update does nothing until the gameplay handler exists and reports
 * that the game has started. Highway mode adds near-miss scoring and a combo that lapses two
 * seconds after the last near miss. Coins from overspeed, near misses and trigger pickups build up
 * in totalCoins, and OnDisable adds them to the stored "PlayerCoins". Running out of energy,
 * hitting traffic, or entering a dead zone calls GameOver.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TCS_PlayerHandler : MonoBehaviour
{
    /// <summary>
    /// Cached in Awake, because speed, the near-miss ray origin and nothing else here need the body
    /// before the first Update.
    /// </summary>
    private Rigidbody rigid;

    public float speed;
    public float totalEnergy = 100f;

    public float energyConsumption = 2.0f;
    public int totalCoins = 0;
    public int overSpeedCoins = 0;

    /// <summary>
    /// Collects fractional overspeed points; overSpeedCoins holds its ceiling. At 10 points per
    /// second, 0.35 s gives 3.5 here and 4 there.
    /// </summary>
    private float overSpeedCoinsFloat = 0;

    /// <summary>
    /// Name of the traffic car the left ray last hit. A non-null value means a car was alongside,
    /// and it is cleared once the ray stops hitting, which is when a near miss is counted.
    /// </summary>
    private string currentTrafficCarNameLeft;
    private string currentTrafficCarNameRight;

    internal int nearMisses;
    internal int combo;
    internal int maxCombo;

    /// <summary>
    /// Seconds since the last near miss. CheckNearMiss resets it to 0, and combo falls to 0 once it
    /// reaches 2.
    /// </summary>
    float comboTime = 0;
    /// <summary>
    /// Makes the "money" credit in OnCollisionEnter happen only once for this instance, even after
    /// repeated traffic contacts.
    /// </summary>
    bool once;

    private void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        once = false;
    }

    /// <summary>
    /// Snaps the vehicle onto the ground each time it is enabled, before physics moves it.
    /// </summary>
    void OnEnable()
    {
        CheckGroundGap();
    }

    void Update()
    {
        if (!TCS_GameplayHandler.Instance)
            return;

        if (!TCS_GameplayHandler.Instance.gameStarted)
            return;

        // Converts metres per second to km/h, the unit compared against minimumSpeedForOverSpeed.
        speed = rigid.velocity.magnitude * 3.6f;

        switch (TCS_GameplayHandler.Instance._gameType)
        {
            case TCS_GameplayHandler.GameType.highwayMode:

                EnergyConsumption();

                CheckNearMiss();

                // At or above the threshold, overspeed points rise by 10 per second. When the
                // speed drops, the pending ceiling is banked into totalCoins, shown, and both
                // counters reset. For example, 2.05 s above the threshold gives 20.5, so 21 coins
                // are banked.
                if (speed >= TCS_Properties.Instance.minimumSpeedForOverSpeed)
                {
                    overSpeedCoinsFloat += Time.deltaTime * 10f;
                    overSpeedCoins = Mathf.CeilToInt(overSpeedCoinsFloat);
                }
                else
                {
                    if (overSpeedCoins != 0)
                    {
                        totalCoins += Mathf.CeilToInt(overSpeedCoins);
                        TCS_Viewport.Instance.ShowPoints(Mathf.CeilToInt(overSpeedCoins));
                        overSpeedCoins = 0;
                        overSpeedCoinsFloat = 0f;
                    }
                }

                // comboTime only advances in highway mode, so the two-second combo timeout applies
                // only there.
                comboTime += Time.deltaTime;

                if (comboTime >= 2f)
                    combo = 0;

                break;
            // Free roam uses the same energy drain and overspeed banking, but has no near misses
            // or combo.
            case TCS_GameplayHandler.GameType.freeRoamMode:

                EnergyConsumption();

                if (speed >= TCS_Properties.Instance.minimumSpeedForOverSpeed)
                {
                    overSpeedCoinsFloat += Time.deltaTime * 10f;
                    overSpeedCoins = Mathf.CeilToInt(overSpeedCoinsFloat);
                }
                else
                {
                    if (overSpeedCoins != 0)
                    {
                        totalCoins += Mathf.CeilToInt(overSpeedCoins);
                        TCS_Viewport.Instance.ShowPoints(Mathf.CeilToInt(overSpeedCoins));
                        overSpeedCoins = 0;
                        overSpeedCoinsFloat = 0f;
                    }
                }

                break;
        }
    }

    private void EnergyConsumption()
    {
        // The drain is scaled by speed/60, which Lerp clamps to [0, 1]. With energyConsumption 2,
        // the car loses 1 energy per second at 30 km/h, 2 per second at 60 km/h or more, and none
        // when standing still.
        totalEnergy = totalEnergy - (Time.deltaTime * energyConsumption * Mathf.Lerp(0f, 1f, speed / 60f));

        // On empty battery, pending overspeed coins are banked, the vehicle is disabled, and the
        // run's total is added to "money" unless the scene is named Arena. After that the game
        // ends as OutOfBattery.
        if (totalEnergy < 0)
        {
            //Game Over
            totalCoins += Mathf.CeilToInt(overSpeedCoins);
            overSpeedCoins = 0;
            overSpeedCoinsFloat = 0f;

            gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);

            if(SceneManager.GetActiveScene().name != "Arena")
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + totalCoins);

            TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.OutOfBattery);
        }

        // Keeps energy in 0..100. This also caps the +33 from a Battery pickup the next time this
        // runs.
        totalEnergy = Mathf.Clamp(totalEnergy, 0, 100);
    }

    /// <summary>
    /// Pickups are ignored only when a gameplay handler exists and the game has not started.
    /// Without a handler they still count.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (TCS_GameplayHandler.Instance && !TCS_GameplayHandler.Instance.gameStarted)
            return;

        // Each coin tag adds its amount to totalCoins and to "totalmoney", shows the points, hides
        // the pickup and plays the coin clip. The tags are checked independently, not as else-if.
        if (col.CompareTag("TwentyFiveCoins"))
        {
            totalCoins += 25;
            TCS_Viewport.Instance.ShowPoints(25);
            col.gameObject.SetActive(false);
            PlayerPrefs.SetInt("totalmoney", PlayerPrefs.GetInt("totalmoney") + 25);
            RCC_CreateAudioSource.NewAudioSource(gameObject, TCS_Properties.Instance.earnedCoin.ToString(), 0f, 0f, 0.3f, TCS_Properties.Instance.earnedCoin, false, true, true);
        }

        if (col.CompareTag("FiftyCoins"))
        {
            totalCoins += 50;
            TCS_Viewport.Instance.ShowPoints(50);
            col.gameObject.SetActive(false);
            PlayerPrefs.SetInt("totalmoney", PlayerPrefs.GetInt("totalmoney") + 50);
            RCC_CreateAudioSource.NewAudioSource(gameObject, TCS_Properties.Instance.earnedCoin.ToString(), 0f, 0f, 0.3f, TCS_Properties.Instance.earnedCoin, false, true, true);
        }

        if (col.CompareTag("HundredCoins"))
        {
            totalCoins += 100;
            TCS_Viewport.Instance.ShowPoints(100);
            col.gameObject.SetActive(false);
            PlayerPrefs.SetInt("totalmoney", PlayerPrefs.GetInt("totalmoney") + 100);
            RCC_CreateAudioSource.NewAudioSource(gameObject, TCS_Properties.Instance.earnedCoin.ToString(), 0f, 0f, 0.3f, TCS_Properties.Instance.earnedCoin, false, true, true);
        }

        if (col.CompareTag("FiveHundredCoins"))
        {
            totalCoins += 500;
            TCS_Viewport.Instance.ShowPoints(500);
            col.gameObject.SetActive(false);
            PlayerPrefs.SetInt("totalmoney", PlayerPrefs.GetInt("totalmoney") + 500);
            RCC_CreateAudioSource.NewAudioSource(gameObject, TCS_Properties.Instance.earnedCoin.ToString(), 0f, 0f, 0.3f, TCS_Properties.Instance.earnedCoin, false, true, true);
        }

        if (col.CompareTag("Battery"))
        {
            totalEnergy += 33f;
            col.gameObject.SetActive(false);
            RCC_CreateAudioSource.NewAudioSource(gameObject, TCS_Properties.Instance.energyBuzz.ToString(), 0f, 0f, 1f, TCS_Properties.Instance.energyBuzz, false, true, true);
        }

        // A dead zone ends the game without banking pending overspeed coins.
        if (col.CompareTag("DeadZone"))
        {
            gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
            TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.GameOver);
        }

        // The magic box adds 5000 to both totalCoins and "money", then ends the run as a win.
        if (col.CompareTag("MagicBox"))
        {
            totalCoins += 5000;
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 5000);
            TCS_Viewport.Instance.ShowPoints(5000);
            col.gameObject.SetActive(false);
            RCC_CreateAudioSource.NewAudioSource(gameObject, TCS_Properties.Instance.earnedCoin.ToString(), 0f, 0f, 0.3f, TCS_Properties.Instance.earnedCoin, false, true, true);
            gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
            TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.Win);
        }
    }

    /// <summary>
    /// Casts 1.5 m left and right from the world-space centre of mass. While a ray hits a
    /// non-trigger collider on the traffic layer, the car's name is remembered. On the first frame
    /// that ray misses, a near miss counts if speed is strictly above the threshold, and then the
    /// name is forgotten. The debug rays are drawn 1.25 m long and are visual only.
    /// </summary>
    private void CheckNearMiss()
    {
        RaycastHit hit;

        Debug.DrawRay(transform.TransformPoint(rigid.centerOfMass), -transform.right * 1.25f, Color.white);
        Debug.DrawRay(transform.TransformPoint(rigid.centerOfMass), transform.right * 1.25f, Color.white);

        if (Physics.Raycast(transform.TransformPoint(rigid.centerOfMass), -transform.right, out hit, 1.5f) && !hit.collider.isTrigger)
        {
            // A hit on another layer leaves the remembered name unchanged, so the pending near
            // miss survives.
            if (hit.transform.gameObject.layer == LayerMask.NameToLayer(TCS_Properties.Instance.trafficCarsLayer))
                currentTrafficCarNameLeft = hit.transform.name;
        }
        else
        {
            if (currentTrafficCarNameLeft != null)
            {
                if (speed > TCS_Properties.Instance.minimumSpeedForOverSpeed)
                {
                    nearMisses++;
                    // In GameMode 1, the level manager receives the running near-miss count.
                    if (PlayerPrefs.GetInt("GameMode") == 1)
                    {
                        LevelManager.instance.levelCloseCallCounter = nearMisses;
                    }
                    TCS_MenuHandlerGameplay.Instance.closeCallCounter.text = nearMisses.ToString();
                    combo++;
                    comboTime = 0f;
                    if (maxCombo <= combo)
                    {
                        maxCombo = combo;
                    }
                    RCC_CreateAudioSource.NewAudioSource(gameObject, TCS_Properties.Instance.nearMissAudioClip.name, 0f, 0f, 0.25f, TCS_Properties.Instance.nearMissAudioClip, false, true, true);
                    // The reward is 100 × clamp(combo / 1.5, 1, 20). Combo 1 gives 100, combo 2
                    // gives 133, combo 3 gives 200, and combo 30 or more gives 2000.
                    TCS_Viewport.Instance.ShowPoints((int)(100 * Mathf.Clamp(combo / 1.5f, 1f, 20f)));
                    totalCoins += (int)(100 * Mathf.Clamp(combo / 1.5f, 1f, 20f));
                }

                currentTrafficCarNameLeft = null;
            }
        }

        // Mirrors the left-side check for the right side, with its own remembered name.
        if (Physics.Raycast(transform.TransformPoint(rigid.centerOfMass), transform.right, out hit, 1.5f) && !hit.collider.isTrigger)
        {
            if (hit.transform.gameObject.layer == LayerMask.NameToLayer(TCS_Properties.Instance.trafficCarsLayer))
                currentTrafficCarNameRight = hit.transform.name;
        }
        else
        {
            if (currentTrafficCarNameRight != null)
            {
                if (speed > TCS_Properties.Instance.minimumSpeedForOverSpeed)
                {
                    nearMisses++;
                    if (PlayerPrefs.GetInt("GameMode") == 1)
                    {
                        LevelManager.instance.levelCloseCallCounter = nearMisses;
                    }
                    TCS_MenuHandlerGameplay.Instance.closeCallCounter.text = nearMisses.ToString();
                    combo++;
                    comboTime = 0f;
                    if (maxCombo <= combo)
                    {
                        maxCombo = combo;
                    }
                    RCC_CreateAudioSource.NewAudioSource(gameObject, TCS_Properties.Instance.nearMissAudioClip.name, 0f, 0f, 0.25f, TCS_Properties.Instance.nearMissAudioClip, false, true, true);
                    TCS_Viewport.Instance.ShowPoints((int)(100 * Mathf.Clamp(combo / 1.5f, 1f, 20f)));
                    totalCoins += (int)(100 * Mathf.Clamp(combo / 1.5f, 1f, 20f));
                }

                currentTrafficCarNameRight = null;
            }
        }
    }

    /// <summary>
    /// Adds this run's totalCoins to the stored "PlayerCoins" every time the component is disabled.
    /// The main menu displays that balance.
    /// </summary>
    private void OnDisable()
    {
        int currentCoins = PlayerPrefs.GetInt("PlayerCoins");
        PlayerPrefs.SetInt("PlayerCoins", currentCoins + totalCoins);
    }

    private void OnCollisionEnter(Collision col)
    {
        // Any contact with the TrafficCar layer after the start ends the game, whatever the speed
        // or mode. The "money" credit is guarded by once.
        if (col.gameObject.layer == LayerMask.NameToLayer("TrafficCar") && TCS_GameplayHandler.Instance.gameStarted)
        {
            totalCoins += Mathf.CeilToInt(overSpeedCoins);
            overSpeedCoins = 0;
            overSpeedCoinsFloat = 0f;
            gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);

            TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.GameOver);
            if (!once)
            {
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + totalCoins);
                once = true;
            }

        }

        // The checks below apply only to impacts with a relative speed of at least 10.
        if (col.relativeVelocity.magnitude < 10f)
            return;

        if (TCS_GameplayHandler.Instance && !TCS_GameplayHandler.Instance.gameStarted)
            return;

        // A hard highway-mode hit on traffic banks overspeed coins again and calls GameOver again.
        if (TCS_GameplayHandler.Instance && TCS_GameplayHandler.Instance._gameType == TCS_GameplayHandler.GameType.highwayMode && col.gameObject.layer == LayerMask.NameToLayer("TrafficCar"))
        {
            totalCoins += Mathf.CeilToInt(overSpeedCoins);
            overSpeedCoins = 0;
            overSpeedCoinsFloat = 0f;
            gameObject.SendMessage("DisableController", SendMessageOptions.DontRequireReceiver);
            gameObject.SendMessage("DisableEngine", SendMessageOptions.DontRequireReceiver);
            TCS_GameplayHandler.Instance.GameOver(TCS_GameplayHandler.GameOverState.GameOver);
        }
    }

    /// <summary>
    /// Casts up to 10 m down from the first child WheelCollider and raises or lowers the body so
    /// the wheel rests on the hit point. The new height is ground plus the body-to-wheel height
    /// gap, the wheel radius and half the suspension distance. For example, a gap of 0.5, radius
    /// 0.35 and suspension 0.2 put the body 0.95 above the ground. If nothing is hit, the position
    /// is left alone.
    /// </summary>
    private void CheckGroundGap()
    {
        WheelCollider wheelCollider = GetComponentInChildren<WheelCollider>();
        float gap = Vector3.Distance(new Vector3(0, transform.position.y, 0), new Vector3(0, wheelCollider.transform.position.y, 0));

        RaycastHit hit;

        if (Physics.Raycast(wheelCollider.transform.position, -Vector3.up, out hit, 10f))
            transform.position = new Vector3(transform.position.x, hit.point.y + gap + wheelCollider.radius + (wheelCollider.suspensionDistance / 2f), transform.position.z);
    }
}
