/*
 * Runs the heart-buying dialog in one of three places: during a race, on the car selection screen,
 * or on the main menu. Update picks the handler every frame from inGame and from whether mainCtl
 * is set. Each handler polls three MyButton flags: buy one heart for 250 coins, fill hearts up to
 * five for maxMoneyVal, or close. A purchase updates GlobalInf, stores the new counts and then
 * raises the close flag, so the dialog tears itself down on the next frame. When coins fall short,
 * the dialog destroys itself and hands off either to a payment screen or to the car screen's
 * add-money button.
 */
using UnityEngine;

public class BuyHartController : MonoBehaviour {

    /// <summary>
    /// bt_Hart0 buys a single heart and bt_Hart1 fills hearts to five; each handler clears a flag
    /// as soon as it reads it.
    /// </summary>
    public MyButton bt_Hart0;
    public MyButton bt_Hart1;
    public MyButton bt_CloseBuyHart;
    public GameObject blackPix_hart;
    public EndUIController endUI;

    /// <summary>
    /// Resources path of the payment prefab, read only by the in-race handler; the main-menu
    /// handler loads the fixed path "UI/PaySence" instead.
    /// </summary>
    public string paySenceSource;
    public PaySenceController payCtl;
    /// <summary>
    /// Selects the in-race handler in Update, so whoever creates the dialog sets it before the
    /// first frame.
    /// </summary>
    public bool inGame;

    public ChooseCarController chooseCarCtl;

    public MainMenuControl mainCtl;

    public PaySenceController paySence;


    public GUIText maxMoney;
    /// <summary>
    /// Price of filling hearts to five. It is set in Awake and again after each single-heart
    /// purchase, so the label follows the current heart count.
    /// </summary>
    public int maxMoneyVal;

	// Use this for initialization
	void Awake ()
    {
        // For example, hart 1 gives (5 - 1) * 200 = 800 and hart 3 gives 400; at 4 or more the
        // fill price is a flat 250, the same as one heart.
        if (GlobalInf.hart < 4)
        {
            maxMoneyVal = (5 - GlobalInf.hart) * 200;
            maxMoney.text = string.Empty + maxMoneyVal;
        }
        else
        {
            maxMoneyVal = 250;
            maxMoney.text = string.Empty + maxMoneyVal;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (inGame)
        {
            HartButtonController();
        }
        else
        {
            // A null mainCtl is what marks the car selection screen, and that handler then
            // dereferences chooseCarCtl.
            if (mainCtl == null)
            {
                HartButtonControllers();
            }
            else
            {
                HartButtonControllersInMain();
            }
        }
	}

    public void HartButtonController()
    {
        // Escape counts as pressing the close button.
        if (Input.GetKeyDown(KeyCode.Escape))
            bt_CloseBuyHart.isClick = true;


        // Closing hides the end screen's dim overlay, clears its blackFlag and re-enables its
        // buttons. Destroy only takes effect at the end of the frame, so the purchase checks below
        // still run during this call.
        if (bt_CloseBuyHart.isClick)
        {
            bt_CloseBuyHart.isClick = false;
            blackPix_hart.SetActiveRecursively(false);
            endUI.blackFlag = false;
            endUI.ReAbleBtn();
            Destroy(gameObject);
            Resources.UnloadUnusedAssets();
            gameObject.SetActiveRecursively(false);
        }
        if (bt_Hart0.isClick)
        {

            bt_Hart0.isClick = false;
            // Not enough money when paying the price would take the coins below zero.
            if (GlobalInf.money - 250 < 0)
            {
                // Hands off to the payment screen with the end screen controller and flags for an
                // in-race heart purchase, then removes this dialog; return skips the remaining
                // checks this frame.
                GameObject pay = Instantiate(Resources.Load(paySenceSource)) as GameObject;
                payCtl = pay.GetComponent<PaySenceController>();
                payCtl.gameObject.SetActiveRecursively(true);
                payCtl.inGame = true;
                payCtl.continueFlag = false;
                payCtl.hartFlag = true;
                payCtl.endCtl = endUI;
                Destroy(gameObject);
                Resources.UnloadUnusedAssets();
                return;
            }
            else
            {
                // The count and the coins are written to PlayerPrefs and flushed with Save.
                GlobalInf.hart++;
                PlayerPrefs.SetInt("hart", GlobalInf.hart);
                GlobalInf.money -= 250;
                endUI.moneyUI.SetMoney();
                PlayerPrefs.SetInt("money", GlobalInf.money);
                PlayerPrefs.Save();
                // The fill price is recomputed because it depends on the new heart count.
                if (GlobalInf.hart < 4)
                {
                    maxMoneyVal = (5 - GlobalInf.hart) * 200;
                    maxMoney.text = string.Empty + maxMoneyVal;
                }
                else
                {
                    maxMoneyVal = 250;
                    maxMoney.text = string.Empty + maxMoneyVal;
                }
                // Raising the close flag defers teardown to the next Update, where the close
                // branch runs before the purchase branches.
                bt_CloseBuyHart.isClick = true;
                endUI.hartUI.ShowHart();
            }

        }
        if (bt_Hart1.isClick)
        {
            bt_Hart1.isClick = false;
            // Same affordability rule using the variable fill price. For example, hart 2 with 500
            // coins gives 500 - 600 < 0, so the payment screen opens.
            if (GlobalInf.money - maxMoneyVal < 0)
            {
                GameObject pay = Instantiate(Resources.Load(paySenceSource)) as GameObject;
                payCtl = pay.GetComponent<PaySenceController>();
                payCtl.gameObject.SetActiveRecursively(true);
                payCtl.inGame = true;
                payCtl.continueFlag = false;
                payCtl.hartFlag = true;
                payCtl.endCtl = endUI;
                Destroy(gameObject);
                Resources.UnloadUnusedAssets();
                return;
            }
            else
            {
                // Filling sets the count to exactly five, whatever it was before.
                GlobalInf.hart = 5;
                GlobalInf.money -= maxMoneyVal;
                PlayerPrefs.SetInt("hart", GlobalInf.hart);
                PlayerPrefs.SetInt("money", GlobalInf.money);
                PlayerPrefs.Save();
                bt_CloseBuyHart.isClick = true;
                endUI.moneyUI.SetMoney();
                endUI.hartUI.ShowHart();
            }
        }

    }
    public void HartButtonControllersInMain()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            bt_CloseBuyHart.isClick = true;
        // Closing from the main menu hides the level overlay, clears chooseLevelBlackFlag, returns
        // the one-way, two-way and add-heart buttons to Normal and refreshes the heart display.
        // The purchase branches in this handler do not refresh that display themselves.
        if (bt_CloseBuyHart.isClick)
        {
            bt_CloseBuyHart.isClick = false;
            mainCtl.levelBuyHartBlackPic.SetActiveRecursively(false);
            mainCtl.chooseLevelBlackFlag = false;
            mainCtl.bt_OneWay.state = ButtonState.Normal;
            mainCtl.bt_TwoWay.state = ButtonState.Normal;
            mainCtl.bt_addHart.state = ButtonState.Normal;
            gameObject.SetActiveRecursively(false);
            mainCtl.hartUI.ShowHart();
            Destroy(gameObject);
            Resources.UnloadUnusedAssets();
        }

        if (bt_Hart0.isClick)
        {
            bt_Hart0.isClick = false;
            if (GlobalInf.money - 250 < 0)
            {
                // Unlike the in-race path, the prefab path here is fixed, and the payment screen
                // is told it is outside a race and given mainCtl.
                GameObject paySenceObj = Instantiate(Resources.Load("UI/PaySence")) as GameObject;
                paySence = paySenceObj.GetComponent<PaySenceController>();
                paySence.inGame = false;
                paySence.mainCtl = mainCtl;
                Destroy(gameObject);
                Resources.UnloadUnusedAssets();
                return;
            }
            else
            {
                GlobalInf.hart++;
                GlobalInf.money -= 250;
                PlayerPrefs.SetInt("hart", GlobalInf.hart);
                PlayerPrefs.SetInt("money", GlobalInf.money);
                PlayerPrefs.Save();
                if (GlobalInf.hart < 4)
                {
                    maxMoneyVal = (5 - GlobalInf.hart) * 200;
                    maxMoney.text = string.Empty + maxMoneyVal;
                }
                else
                {
                    maxMoneyVal = 250;
                    maxMoney.text = string.Empty + maxMoneyVal;
                }
                bt_CloseBuyHart.isClick = true;
            }

        }
        if (bt_Hart1.isClick)
        {
            bt_Hart1.isClick = false;
            if (GlobalInf.money - maxMoneyVal < 0)
            {
                GameObject paySenceObj = Instantiate(Resources.Load("UI/PaySence")) as GameObject;
                paySence = paySenceObj.GetComponent<PaySenceController>();
                paySence.inGame = false;
                paySence.mainCtl = mainCtl;
                Destroy(gameObject);
                Resources.UnloadUnusedAssets();
                return;
            }
            else
            {
                GlobalInf.hart = 5;
                GlobalInf.money -= maxMoneyVal;
                PlayerPrefs.SetInt("hart", GlobalInf.hart);
                PlayerPrefs.SetInt("money", GlobalInf.money);
                PlayerPrefs.Save();
                bt_CloseBuyHart.isClick = true;
            }
        }
    }
    /// <summary>
    /// Car-selection variant: when coins are short, it presses the screen's own add-money button
    /// instead of loading a payment prefab.
    /// </summary>
    public void HartButtonControllers()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            bt_CloseBuyHart.isClick = true;
        // Besides lifting the overlay, closing clears the isClick flag of every wheel and color
        // button and sets chooseCarCtl.exitBlackFlag.
        if (bt_CloseBuyHart.isClick)
        {
            bt_CloseBuyHart.isClick = false;
            chooseCarCtl.blackPix.SetActiveRecursively(false);
            chooseCarCtl.blackFlag = false;
            gameObject.SetActiveRecursively(false);
            for (int i = 0; i < chooseCarCtl.wheels.Count; ++i)
                chooseCarCtl.wheels[i].isClick = false;
            for (int i = 0; i < chooseCarCtl.colors.Count; ++i)
                chooseCarCtl.colors[i].isClick = false;
            Destroy(gameObject);
            Resources.UnloadUnusedAssets();
            chooseCarCtl.exitBlackFlag = true;
        }

        if (bt_Hart0.isClick)
        {
            bt_Hart0.isClick = false;
            if (GlobalInf.money - 250 < 0)
            {
                chooseCarCtl.bt_AddMoney.isClick = true;
                chooseCarCtl.blackPix.SetActiveRecursively(false);
                chooseCarCtl.blackFlag = false;
                Destroy(gameObject);
                Resources.UnloadUnusedAssets();
                return;
            }
            else
            {
                // Hearts go to PlayerPrefs directly, while coins are stored through
                // chooseCarCtl.SaveMoney, and the car screen's heart display is refreshed
                // immediately.
                GlobalInf.hart++;
                GlobalInf.money -= 250;
                PlayerPrefs.SetInt("hart", GlobalInf.hart);
                chooseCarCtl.SaveMoney();
                chooseCarCtl.ShowHart();
                if (GlobalInf.hart < 4)
                {
                    maxMoneyVal = (5 - GlobalInf.hart) * 200;
                    maxMoney.text = string.Empty + maxMoneyVal;
                }
                else
                {
                    maxMoneyVal = 250;
                    maxMoney.text = string.Empty + maxMoneyVal;
                }
                bt_CloseBuyHart.isClick = true;
            }
            
        }
        if (bt_Hart1.isClick)
        {
            bt_Hart1.isClick = false;
            if (GlobalInf.money - maxMoneyVal < 0)
            {
                chooseCarCtl.bt_AddMoney.isClick = true;
                chooseCarCtl.blackPix.SetActiveRecursively(false);
                chooseCarCtl.blackFlag = false;
                Destroy(gameObject);
                Resources.UnloadUnusedAssets();
                return;
            }
            else
            {
                GlobalInf.hart = 5;
                GlobalInf.money -= maxMoneyVal;
                PlayerPrefs.SetInt("hart", GlobalInf.hart);
                chooseCarCtl.SaveMoney();
                chooseCarCtl.ShowHart();
                bt_CloseBuyHart.isClick = true;
            }

        }
    }
}
