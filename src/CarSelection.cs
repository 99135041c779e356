/*
 * Runs a car showroom screen where the player pages through numbered car models, sees each model's
 * stat bars and price, buys models with saved money, and starts the game with the chosen one. On
 * each fixed step, FixedUpdate counts down the out-of-money notice, redraws the balance, and then
 * calls CheckActiveCar and CheckCarsBoughtStatus. Because of that, a change made by a button
 * handler shows up on the next step rather than at once. The state shared between methods is the
 * static selectedCar index plus PlayerPrefs keys: "money" holds the balance, "carN" is set to 1
 * once car N is owned, and "car" holds the choice that SelectCar saves before loading the
 * "Loading" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{
    /// <summary>
    /// Models are indexed directly by selectedCar starting at 1, so slot 0 is never touched.
    /// CheckActiveCar reads indices up to 12 (including selectedCar + 1 when the index is 11), so
    /// the array needs at least 13 entries.
    /// </summary>
    public GameObject[] cars;
	/// <summary>
	/// Current position in the showroom, counted from 1. As a static field it is one value for the
	/// whole class, and Start sets it back to 1 whenever this component starts.
	/// </summary>
	public static int selectedCar;
    public GameObject priceLabel;

    public GameObject Nextbutton;
    public GameObject PreviousButton;

    public GameObject Advancebutton;
    public GameObject Buybutton;

	public Text Price;

    public Text money;

    public Text title;
    public Image power;
    public Image speed;
    public Image acceleration;

    /// <summary>
    /// Notice that BuyCarButton activates when the balance is below the price; FixedUpdate
    /// deactivates it again once nomoneytime runs out.
    /// </summary>
    public GameObject noMoney;
    /// <summary>
    /// Seconds left before the notice hides. It only counts down while the notice is active, and it
    /// is refilled to 2 when it reaches zero, so each showing lasts about two seconds.
    /// </summary>
    float nomoneytime;
    void Start()
    {
        // FixedUpdate is not called while timeScale is 0, so setting it to 1 here keeps the
        // per-step refresh and the notice countdown running even if the previous scene left time
        // paused.
        Time.timeScale = 1;
        selectedCar = 1;
        // Marks the first model as owned. As a result, index 1 always shows Advancebutton instead
        // of a price, and BuyCarButton needs no case for it.
        PlayerPrefs.SetInt("car1", 1);
        nomoneytime = 2f;
    }
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so the countdown loses one
    /// step's length per call. For example, with a 0.02 s step the notice hides after about 100
    /// calls.
    /// </summary>
    void FixedUpdate()
    {
        if (noMoney.activeInHierarchy)
        {
            if (nomoneytime > 0)
            {
                nomoneytime -= Time.deltaTime;

            }
            // This is a separate check rather than an else, so the notice hides on the same step
            // in which the timer crosses zero.
            if (nomoneytime <= 0)
            {
                noMoney.SetActive(false);
                nomoneytime = 2f;
            }
        }
        // GetInt returns 0 when "money" has never been saved, so a new player sees 0. Rereading
        // the balance every step makes a purchase appear on the next step. F0 prints the whole
        // number with no decimals, for example 1500 as "1500".
        money.text = PlayerPrefs.GetInt("money").ToString("F0");
        // Model visibility is set before the stats and price are refreshed. Both read only
        // selectedCar, so they always describe the same index, whatever value the arrow buttons
        // left.
        CheckActiveCar();
        CheckCarsBoughtStatus();
    }
   
    /// <summary>
    /// Only moves the index; the model swap, arrow visibility and price follow on the next
    /// FixedUpdate. CheckActiveCar hides this button when the index reaches 12, which stops presses
    /// from going beyond the last slot it shows.
    /// </summary>
    public void NextButtonFunction()
    {
        selectedCar++;
        
    }

    /// <summary>
    /// Mirror of NextButtonFunction. The Previous button is hidden at index 1, so presses through
    /// it stop at the first model.
    /// </summary>
    public void PreviousButtonFunction()
    {
        selectedCar--;
    }

    /// <summary>
    /// Shows the selected model and hides only its immediate neighbours. That is enough because the
    /// arrows change the index by exactly one: moving from 4 to 5 turns on cars[5] and turns off
    /// cars[4] and cars[6]. It then sets which arrows are visible for the ends of the range 1 to
    /// 12.
    /// </summary>
    private void CheckActiveCar()
    {
        for(int i =0; i <= 12; i++)
        {
            // At index 1 there is no lower neighbour to hide, so only cars[2] is turned off, and
            // cars[0] keeps whatever state the scene gave it.
            if (selectedCar == 1)
            {
                cars[selectedCar].SetActive(true);
                cars[selectedCar + 1].SetActive(false);
            }
            else if (selectedCar == 12)
            {
                // At the top end only cars[11] is hidden, so no index above 12 is read.
                cars[selectedCar].SetActive(true);
                cars[selectedCar - 1].SetActive(false);
            }
            else
            {
                // General case. For example, at index 7, cars[7] is turned on and cars[6] and
                // cars[8] are turned off.
                cars[selectedCar].SetActive(true);
                cars[selectedCar + 1].SetActive(false);
                cars[selectedCar - 1].SetActive(false);
            }
            

        }

        // Hiding the arrow at each end of 1 to 12 is what keeps selectedCar inside that range when
        // it changes only through these two buttons.
        if (selectedCar == 1)
        {
            PreviousButton.SetActive(false);
            Nextbutton.SetActive(true);
        }else if(selectedCar == 12)
        {
            PreviousButton.SetActive(true);
            Nextbutton.SetActive(false);
        }
        else
        {
            Nextbutton.SetActive(true);
            PreviousButton.SetActive(true);
        }

      
    }
    
    /// <summary>
    /// Saves the current index under "car" and then loads "Loading". Each index from 1 to 15 writes
    /// its own number; any other value leaves the previously saved choice in place. Ownership is
    /// not read here; only CheckCarsBoughtStatus decides whether Advancebutton is shown.
    /// </summary>
    public void SelectCar()
    {

        if (selectedCar == 1)
        {
            PlayerPrefs.SetInt("car", 1);

        }
        if (selectedCar == 2)
        {
            PlayerPrefs.SetInt("car", 2);

        }
        if (selectedCar == 3)
        {
            PlayerPrefs.SetInt("car", 3);

        }
        if (selectedCar == 4)
        {
            PlayerPrefs.SetInt("car", 4);

        }

        if (selectedCar == 5)
        {
            PlayerPrefs.SetInt("car", 5);

        }
        if (selectedCar == 6)
        {
            PlayerPrefs.SetInt("car", 6);

        }
        if (selectedCar == 7)
        {
            PlayerPrefs.SetInt("car", 7);

        }
        if (selectedCar == 8)
        {
            PlayerPrefs.SetInt("car", 8);

        }
        if (selectedCar == 9)
        {
            PlayerPrefs.SetInt("car", 9);

        }
        if (selectedCar == 10)
        {
            PlayerPrefs.SetInt("car", 10);

        }
        if (selectedCar == 11)
        {
            PlayerPrefs.SetInt("car", 11);

        }
        if (selectedCar == 12)
        {
            PlayerPrefs.SetInt("car", 12);

        }
        // Indices 13 to 15 follow the same pattern, so the saved value equals the index for every
        // value from 1 to 15.
        if (selectedCar == 13)
        {
            PlayerPrefs.SetInt("car", 13);
        }
        if (selectedCar == 14)
        {
            PlayerPrefs.SetInt("car", 14);
        }

        if (selectedCar == 15)
        {
            PlayerPrefs.SetInt("car", 15);
        }
        // The scene loads even when none of the branches above matched.
        SceneManager.LoadScene("Loading");
    }



    /// <summary>
    /// For the current index, sets the three stat bars and the title text from LangMgr, then shows
    /// either Advancebutton (owned) or Buybutton with the price label (not owned), based on that
    /// model's "carN" flag. An index outside 1 to 15 matches no case and leaves the previous
    /// display unchanged.
    /// </summary>
    private void CheckCarsBoughtStatus()
    {
        
        switch (selectedCar)
        {
            // Image.fillAmount is kept by Unity between 0 and 1, so each value is the filled
            // fraction of its bar; for example, 0.2 fills one fifth.
            case 1:
                power.fillAmount = 0.2f;
                speed.fillAmount = 0.3f;
                acceleration.fillAmount = 0.1f;
                title.text = LangMgr.Instance().getWord("BEETLE");
                
              // GetInt gives 0 for a missing key, so a model counts as owned only after its "carN"
              // key has been set to 1. Every case applies the same test with its own key.
              if (PlayerPrefs.GetInt("car1") == 1)
              {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
              }
              else
              {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    // The shown price is a plain string and must match the amount BuyCarButton
                    // checks and subtracts for the same index. For index 1, Start sets car1 to 1,
                    // so on this screen the owned branch is the one normally taken.
                    Price.text = "1000";
                    priceLabel.SetActive(true);
              }
                break;

            case 2:
                title.text = LangMgr.Instance().getWord("TAXI");
                power.fillAmount = 0.25f;
                speed.fillAmount = 0.2f;
                acceleration.fillAmount = 0.3f;
                if (PlayerPrefs.GetInt("car2") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "3000";
                    priceLabel.SetActive(true);
                }
                break;
            
            case 3:
                title.text = LangMgr.Instance().getWord("INSECT");
                power.fillAmount = 0.3f;
                speed.fillAmount = 0.27f;
                acceleration.fillAmount = 0.2f;
                if (PlayerPrefs.GetInt("car3") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "6000";
                    priceLabel.SetActive(true);
                }
                break;
             case 4:
                
                title.text = LangMgr.Instance().getWord("MONSTER");
                power.fillAmount = 0.4f;
                speed.fillAmount = 0.3f; 
                acceleration.fillAmount = 0.42f;
                if (PlayerPrefs.GetInt("car4") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "12000";
                    priceLabel.SetActive(true);
                }
                break;
            
            case 5:
               
                title.text = LangMgr.Instance().getWord("SALOON");
                power.fillAmount = 0.45f;
                speed.fillAmount = 0.46f;
                acceleration.fillAmount = 0.5f;
                if (PlayerPrefs.GetInt("car5") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "15000";
                    priceLabel.SetActive(true);
                }
                break;
            case 6:
                
                title.text = LangMgr.Instance().getWord("SHELBY");
                power.fillAmount = 0.4f;
                speed.fillAmount = 0.5f;
                acceleration.fillAmount = 0.55f;
                if (PlayerPrefs.GetInt("car6") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "20000";
                    priceLabel.SetActive(true);
                }
                break;
            case 7:
                title.text = LangMgr.Instance().getWord("POLICE");
                power.fillAmount = 0.6f;
                speed.fillAmount = 0.56f;
                acceleration.fillAmount = 0.61f;
                if (PlayerPrefs.GetInt("car7") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "25000";
                    priceLabel.SetActive(true);
                }
                break;
            case 8:
               
                power.fillAmount = 0.6f;
                speed.fillAmount = 0.7f;
                acceleration.fillAmount = 0.5f;
                title.text = LangMgr.Instance().getWord("HATCHBACK");
                if (PlayerPrefs.GetInt("car8") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "30000";
                    priceLabel.SetActive(true);
                }
                break;
            case 9:
                
                power.fillAmount = 0.8f;
                speed.fillAmount = 0.7f;
                acceleration.fillAmount = 0.5f;
                title.text = LangMgr.Instance().getWord("MINICOOP");
                if (PlayerPrefs.GetInt("car9") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "35000";
                    priceLabel.SetActive(true);
                }
                break;
            case 10:
                title.text = LangMgr.Instance().getWord("LIMO");
                power.fillAmount = 0.9f;
                speed.fillAmount = 0.6f;
                acceleration.fillAmount = 0.4f;
                if (PlayerPrefs.GetInt("car10") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "40000";
                    priceLabel.SetActive(true);
                }
                break;
            case 11:
                title.text = LangMgr.Instance().getWord("BLUESHARK");
                power.fillAmount = 0.86f;
                speed.fillAmount = 0.67f;
                acceleration.fillAmount = 0.7f;
                if (PlayerPrefs.GetInt("car11") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "45000";
                    priceLabel.SetActive(true);
                }
                break;
            case 12:
                title.text = LangMgr.Instance().getWord("REDSHARK");
                power.fillAmount = 0.78f;
                speed.fillAmount = 0.8f;
                acceleration.fillAmount = 0.88f;
                if (PlayerPrefs.GetInt("car12") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "60000";
                    priceLabel.SetActive(true);
                }
                break;

            // Cases 13 to 15 use the same pattern with their own title keys, bar values and
            // prices.
            case 13:
                title.text = LangMgr.Instance().getWord("PRISONVAN");
                power.fillAmount = 0.6f;
                speed.fillAmount = 0.5f;
                acceleration.fillAmount = 0.8f;
                if (PlayerPrefs.GetInt("car13") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "40000";
                    priceLabel.SetActive(true);
                }
                break;

            case 14:
                title.text = LangMgr.Instance().getWord("TRUCK");
                power.fillAmount = 0.94f;
                speed.fillAmount = 0.7f;
                acceleration.fillAmount = 0.87f;
                if (PlayerPrefs.GetInt("car14") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "45000";
                    priceLabel.SetActive(true);
                }
                break;

            case 15:
                title.text = LangMgr.Instance().getWord("FIREBRIGADE");
                power.fillAmount = 0.9f;
                speed.fillAmount = 0.96f;
                acceleration.fillAmount = 0.76f;
                if (PlayerPrefs.GetInt("car15") == 1)
                {
                    Advancebutton.SetActive(true);
                    Buybutton.SetActive(false);
                    priceLabel.SetActive(false);
                    Price.text = string.Empty;
                }
                else
                {
                    Advancebutton.SetActive(false);
                    Buybutton.SetActive(true);
                    Price.text = "50000";
                    priceLabel.SetActive(true);
                }
                break;


        }
        
    }
    /// <summary>
    /// Compares the saved balance with the price for the current index. If the balance is enough,
    /// it sets "carN" to 1 and subtracts the price; otherwise it shows noMoney. Index 1 needs no
    /// case because Start already marks it owned, and an index with no case changes nothing. The
    /// swap from Buybutton to Advancebutton happens on the next FixedUpdate through
    /// CheckCarsBoughtStatus.
    /// </summary>
    public void BuyCarButton()
    {
        switch (selectedCar)
        {
            case 2:
                if (PlayerPrefs.GetInt("money") >= 3000)
                {
                    PlayerPrefs.SetInt("car2", 1);
                    // Because the test is >=, a balance equal to the price still buys the model
                    // and leaves exactly 0.
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 3000);

                }
                else
                {
                    // If the notice is already showing, this does not restart its countdown;
                    // FixedUpdate keeps using the time left from the earlier showing.
                    noMoney.SetActive(true);
                }
                break;
            case 3:
                // Worked example: with 5000 saved, buying model 3 at 6000 fails and shows noMoney;
                // with 7000 saved, it sets car3 to 1 and leaves 1000.
                if (PlayerPrefs.GetInt("money") >= 6000)
                {
                    PlayerPrefs.SetInt("car3", 1);
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 6000);

                }
                else
                {
                    noMoney.SetActive(true);
                }
                break;
            case 4:
                if (PlayerPrefs.GetInt("money") >= 12000)
                {
                    PlayerPrefs.SetInt("car4", 1);
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 12000);

                }
                else
                {
                    noMoney.SetActive(true);
                }
                break;
            case 5:
                if (PlayerPrefs.GetInt("money") >= 15000)
                {
                    PlayerPrefs.SetInt("car5", 1);
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 15000);

                }
                else
                {
                    noMoney.SetActive(true);
                }
                break;
            case 6:
                if (PlayerPrefs.GetInt("money") >= 20000)
                {
                    PlayerPrefs.SetInt("car6", 1);
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 20000);

                }
                else
                {
                    noMoney.SetActive(true);
                }
                break;

            case 7:
                if (PlayerPrefs.GetInt("money") >= 25000)
                {
                    PlayerPrefs.SetInt("car7", 1);
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 25000);

                }
                else
                {
                    noMoney.SetActive(true);
                }
                break;
            case 8:
                if (PlayerPrefs.GetInt("money") >= 30000)
                {
                    PlayerPrefs.SetInt("car8", 1);
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 30000);

                }
                else
                {
                    noMoney.SetActive(true);
                }
                break;

            case 9:
                if (PlayerPrefs.GetInt("money") >= 35000)
                {
                    PlayerPrefs.SetInt("car9", 1);
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 35000);

                }
                else
                {
                    noMoney.SetActive(true);
                }
                break;

            case 10:
                if (PlayerPrefs.GetInt("money") >= 40000)
                {
                    PlayerPrefs.SetInt("car10", 1);
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 40000);

                }
                else
                {
                    noMoney.SetActive(true);
                }
                break;
            case 11:
                if (PlayerPrefs.GetInt("money") >= 45000)
                {
                    PlayerPrefs.SetInt("car11", 1);
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 45000);

                }
                else
                {
                    noMoney.SetActive(true);
                }
                break;
            case 12:
                if (PlayerPrefs.GetInt("money") >= 60000)
                {
                    PlayerPrefs.SetInt("car12", 1);
                    PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - 60000);

                }
                else
                {
                    noMoney.SetActive(true);
                }
                break;
        }


    }

    /// <summary>
    /// Returns to "MainMenu" without writing a choice under "car", so the last value saved by
    /// SelectCar stays.
    /// </summary>
    public void BackButton()
    {
        SceneManager.LoadScene("MainMenu");
    }
    
}
