/*
 * Shows the daily bonus panel and pays out the current day. After a 0.6 s delay, Star shows
 * earlier days grey, the current day golden and later days blue. Clicking the golden day adds its
 * dailyMoney entry to saved money, removes the panel, restores the menu buttons and may flag a
 * sale. Escape clicks the current day, or hides a shown small full-screen view instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyBonusController : MonoBehaviour
{	
	public List<GameObject> blueDays;
	public List<GameObject> grayDays;
	public List<MyButton> goldenDays;
	
	public List<GameObject> days;
	public List<int> dailyMoney;	

	public GameObject dotStar;	
	public MainMenuControl mCtl;
	public GameObject blackPic;
	
	public int D = 0;

	public GUITexture grayArea;

	public float height;

    public bool fitScreenFlag;

	void Update ()
	{	
        // The clicked button's index also picks its dailyMoney reward, so both lists must line up.
        for (int i = 0; i < goldenDays.Count; i++)
        {
			if (goldenDays[i].isClick)
			{
				goldenDays[i].isClick = false;
				blackPic.SetActiveRecursively(false);
				mCtl.mainBlackFLag = false;
                
                // Money is reread from PlayerPrefs before adding, so the stored value is the base.
                GlobalInf.money = PlayerPrefs.GetInt("money", 0);
                GlobalInf.money += dailyMoney[i];
                PlayerPrefs.SetInt("money", GlobalInf.money);
                PlayerPrefs.Save();
                
                gameObject.SetActiveRecursively(false);
                
                Destroy(gameObject);
                
                Resources.UnloadUnusedAssets();
                
                mCtl.bt_Play.state = ButtonState.Normal;
                mCtl.bt_rate.state = ButtonState.Normal;
                mCtl.bt_Sale.state = ButtonState.Normal;
                mCtl.bt_Options.state = ButtonState.Normal;
                mCtl.bt_MoreGames.state = ButtonState.Normal;
				
				mCtl.dailyBonusFlag = false;
				
				// A sale is flagged only when mCtl.t is set and car 6 is still locked. It pops up
				// automatically once, below 24 * 3600, guarded by the popSaleOtherDay key.
				if (mCtl.t != -1 && !StoreDate.IsCarUnlock(6))
				{
					GlobalInf.saleFlag = true;
					
					if (mCtl.t < 24 * 3600)
					{
						if (PlayerPrefs.GetInt("popSaleOtherDay", 0) == 0)
						{
							mCtl.bt_Sale.isClick = true;
							
							PlayerPrefs.SetInt("popSaleOtherDay", 1);
						}
					}								
				}
			}
		}

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!mCtl.hasShowFullScreenSmall)
            {
                // Escape acts as a click on the current day's button, which the loop above handles
                // next frame.
                goldenDays[D].isClick = true;
            }
            else
            {
                Platform.hideFullScreenSmall();

                mCtl.hasShowFullScreenSmall = false;
            }   
        }
		
		if (fitScreenFlag)
		{
			FitScreen();
		}
	}
	
	public void FitScreen()
	{
		grayArea.pixelInset = new Rect(0, 
			0, 
			grayArea.pixelInset.width, 
			height * GlobalDefine.screenScale.y);
	}

	public void InitialiseDailyBonus(int day)
	{
		// A day of -1 leaves the panel untouched.
		if (day == -1)
		{
			return;
		}
		
		D = day;

        InitialiseDay();
	}
	
	public void InitialiseDay()
	{
		dotStar.transform.position = days[D].transform.position;
		
		Invoke("Star", 0.6f);	
		
		mCtl.mainBlackFLag = true;
	}
	
	private void Star()
	{ 
		blackPic.SetActiveRecursively(true);
		
		gameObject.SetActiveRecursively(true);
		
		dotStar.SetActiveRecursively(false);
		
		for (int i = 0; i < blueDays.Count; ++ i)
		{
			if (i < D)
			{
				blueDays[i].SetActiveRecursively(false);
				grayDays[i].SetActiveRecursively(true);
				goldenDays[i].gameObject.SetActiveRecursively(false);
			}
			else if (i == D)
			{
				blueDays[i].SetActiveRecursively(false);
				grayDays[i].SetActiveRecursively(false);
				goldenDays[i].gameObject.SetActiveRecursively(true);
			}
			else
			{
				blueDays[i].SetActiveRecursively(true);
				grayDays[i].SetActiveRecursively(false);
				goldenDays[i].gameObject.SetActiveRecursively(false);
			}
		}
		
		if (!GlobalDefine.smallPhone)
		{
			dotStar.SetActiveRecursively(true);
			
			dotStar.animation.Play("dailyBonusStar");
					
			gameObject.animation.Play("dailyBonusEnter");            
		}
	}
}
