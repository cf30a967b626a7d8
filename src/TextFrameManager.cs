/*
 * Runs the modal text frame. A large frame and a dimming panel fade in, one content pack shows
 * inside, and button handlers swap packs or close the frame. Every handler checks and clears the
 * text-frame touch flag first, so a double tap runs once; the coroutines set it again only after
 * the next pack is visible. The first-play chain runs welcome, read-me, rule, start, the optional
 * how-to pages and the coin gift, then the login bonus. Closing through hide_AnyPackWithFrame_IE
 * hands touch to the main screen instead, and rewards go into UserData with the sub-area texts
 * refreshed.
 */
using UnityEngine;
using System.Collections;

namespace mainmenu
{
	public class TextFrameManager : MonoBehaviour
	{
		GetClass getClass;
		
		/// <summary>
		/// Both properties forward through EventManager, so they need getClass, which is resolved
		/// in Start, before any handler fires.
		/// </summary>
		private bool isTouchActive_MainScreen
		{
			set{ getClass.eventManager.isTouchActive_MainScreen = value;}
			get{ return getClass.eventManager.isTouchActive_MainScreen;}
		}
		
		private bool isTouchActive_TextFrame
		{
			set{ getClass.eventManager.isTouchActive_TextFrame = value;}
			get{ return getClass.eventManager.isTouchActive_TextFrame;}
		}

		public GameObject textFrame_L;
		public GameObject blackBackPanelForTF;
		public GameObject fg_WelcomePack;
		public GameObject fg_ReadMePack;
		public GameObject fg_RulePack;
		public GameObject fg_StartPack;
		public GameObject fg_GiveCoinPack;
		public GameObject fg_HowToPlay01Pack;
		public GameObject fg_HowToPlay02Pack;
		public GameObject fg_HowToPlay03Pack;
		public GameObject lb_GetItemPack;
		public GameObject lb_GetItemText01;
		public GameObject lb_GetItemText02;
		public GameObject lb_GetItemText03;
		public GameObject lb_GetItemText04;
		public GameObject lb_GetItemText05;
		public GameObject lb_GetItemText06;
		public GameObject lb_GetItemText07;
		public GameObject lb_GetItemText08;
		public GameObject lb_GetItemText09;
		public GameObject lb_GetItemText10;
		public GameObject chanceBonusPack;
		public GameObject letGoingOutPack;
		public GameObject invitationPack;
		public GameObject copyrightPack;
		public GameObject askReviewPack;
		public GameObject thanksForReviewPack;
		public GameObject thr_Text_JP;
		public GameObject thr_Text_EN;

		/// <summary>
		/// Set when the welcome page is passed; touchDown_LB_GetItem_CLOSE then closes the frame
		/// instead of offering the chance bonus.
		/// </summary>
		public bool isFirstPlay;



		public void display_FrameOnly()//textFrame_Lを表示させるのに使用<隣のtextFrame_Sを表示させるのには不適>
		{
			textFrame_L.SetActive(true);
			// Starting at alpha 0 and scale 0.9 turns the 0.3 s tweens into a fade-and-grow to
			// full size.
			ChangeObjectKit.alpha(textFrame_L,0.0f);
			textFrame_L.GetComponent<RectTransform>().localScale = new Vector3(0.9f,0.9f,1.0f);
			iTween.ScaleTo(textFrame_L,iTweenSupporter.timeHashXY(1.0f,1.0f,true,0.3f,0.0f,iTween.EaseType.easeOutQuad));
			FadeKit.AlphaTo(textFrame_L,1.0f,0.3f,0.0f,false);
		}

		public IEnumerator hide_FrameOnly_IE()//textFrame_Lを非表示にするのに使用<隣のtextFrame_Sを非表示にするのには不適>
		{
			iTween.ScaleTo(textFrame_L,iTweenSupporter.timeHashXY(0.8f,0.8f,true,0.2f,0.0f,iTween.EaseType.linear));
			FadeKit.AlphaTo(textFrame_L,0.0f,0.2f,0.0f,false);
			// The 0.25 s wait outlasts the 0.2 s tweens, so the frame is deactivated only after it
			// has faded out.
			yield return new WaitForSeconds(0.25f);
			textFrame_L.SetActive(false);
		}

		public void display_BlackBackPanelOnly()
		{
			blackBackPanelForTF.SetActive(true);
			ChangeObjectKit.alpha(blackBackPanelForTF,0.0f);
			// Fades to partial opacity, so the scene stays visible behind the frame.
			FadeKit.AlphaTo(blackBackPanelForTF,0.49019608f,0.3f,0.0f,false);
		}

		public IEnumerator hide_BlackBackPanelOnly_IE()
		{
			FadeKit.AlphaTo(blackBackPanelForTF,0.0f,0.2f,0.0f,false);
			// Uses the same 0.05 s margin over the fade as the frame's hide.
			yield return new WaitForSeconds(0.25f);
			blackBackPanelForTF.SetActive(false);
		}

		private IEnumerator changeDisplayPack_IE(GameObject hidePack,GameObject displayPack)//<通常サイズのtextFrameを使用する場合>
		{
			//textFrame_Lは表示されているまま
			hidePack.SetActive(false);
			// The frame stays up and only the content swaps, after a 0.2 s gap; touch reopens once
			// the new pack is active.
			yield return new WaitForSeconds(0.2f);
			displayPack.SetActive(true);
			//ここまで来ていればtextWindowへのタッチが消費されているはずなので、isTouchActiveを許可へ
			isTouchActive_TextFrame = true;
		}

		//「fg_GiveCoinPack」を表示させるタイムラグが特殊なので専用メソッドを用途
		private IEnumerator changeDisplayPackTo_FG_GiveCoin_IE(GameObject hidePack)
		{
			hidePack.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			// The pack, the sound, the 2000-medal grant and the display refresh all come in one
			// step; both the start page's NO and the third how-to page's OK lead here.
			fg_GiveCoinPack.SetActive(true);
			//ゴールドメダル付与SEを鳴らす
			Audio2dPlayerKit.playSE(getClass.audioList.getGoldCoinSE01);
			//ゴールドメダルを付与
			UserData.goldMedalStock += 2000;
			//ゴールドメダル保有数表示を更新
			getClass.subAreaManager.upDateTextOfGoldMedal();
			//ここまで来ていればtextWindowへのタッチが消費されているはずなので、isTouchActiveを許可へ
			isTouchActive_TextFrame = true;
		}

		/// <summary>
		/// Hides frame, panel and gift pack together and waits 0.3 s so the 0.25 s hides complete.
		/// It then calls UserData.upDateLoginDay and starts the login bonus.
		/// </summary>
		private IEnumerator hide_FG_GiveCoinWithFrame_IE()//<fg_GiveCoinPackと付与された報酬を同時に非表示にする為に専用のものを利用>
		{
			//textFrame_Lを隠す<この間にfg_GiveCoinPackも隠されている>
			StartCoroutine(hide_FrameOnly_IE());
			//バックグラウンドを隠す
			StartCoroutine(hide_BlackBackPanelOnly_IE());
			//報酬を隠す
			fg_GiveCoinPack.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			//今日の日付を記録
			UserData.upDateLoginDay();
			//ログインボーナスを表示させる
			StartCoroutine(getClass.loginBonusManager.display_LoginBonus_IE());
		}

		/// <summary>
		/// The pack appears only after the 0.3 s open animation, and text-frame touch opens at that
		/// moment.
		/// </summary>
		public IEnumerator display_AnyPackWithFrame_IE(GameObject pack)//基本
		{
			display_FrameOnly();
			display_BlackBackPanelOnly();
			yield return new WaitForSeconds(0.3f);
			pack.SetActive(true);
			//ここまで来ていればtextWindowへのタッチが消費されているはずなので、isTouchActiveを許可へ
			isTouchActive_TextFrame = true;
		}
		
		/// <summary>
		/// The standard close: it gives touch back to the main screen rather than to the frame.
		/// </summary>
		public IEnumerator hide_AnyPackWithFrame_IE(GameObject pack)//基本
		{
			//textFrame_Lを隠す
			StartCoroutine(hide_FrameOnly_IE());
			//バックグラウンドを隠す
			StartCoroutine(hide_BlackBackPanelOnly_IE());
			//packを隠す
			pack.SetActive(false);
			// Waits out the 0.25 s hides before main-screen touch is allowed.
			yield return new WaitForSeconds(0.3f);
			//ここで初めてisTouchActiveを許可する
			isTouchActive_MainScreen = true;
		}
		
		public IEnumerator display_LB_GetItemText_IE()
		{
			// Shows only the frame, without the dimming panel, and the pack waits 0.35 s.
			display_FrameOnly();
			yield return new WaitForSeconds(0.35f);
			lb_GetItemPack.SetActive(true);
			// The index picks both the text shown and the diamonds added; any value outside 1 to
			// 9, including 0 or negatives, falls to the tenth entry. Example: index 4 shows text
			// 04 and adds 2 diamonds.
			int getIndex = UserData.nowLoginBonusIndex;
			if(getIndex == 1){lb_GetItemText01.SetActive(true);}
			else if(getIndex == 2){lb_GetItemText02.SetActive(true);}
			else if(getIndex == 3){lb_GetItemText03.SetActive(true);}
			else if(getIndex == 4){lb_GetItemText04.SetActive(true);}
			else if(getIndex == 5){lb_GetItemText05.SetActive(true);}
			else if(getIndex == 6){lb_GetItemText06.SetActive(true);}
			else if(getIndex == 7){lb_GetItemText07.SetActive(true);}
			else if(getIndex == 8){lb_GetItemText08.SetActive(true);}
			else if(getIndex == 9){lb_GetItemText09.SetActive(true);}
			else{lb_GetItemText10.SetActive(true);}
			//ダイヤ付与SEを鳴らす
			Audio2dPlayerKit.playSE(getClass.audioList.diamondSE01);
			//ダイヤを付与
			if(getIndex == 1){UserData.diamondStock += 5;}
			else if(getIndex == 2){UserData.diamondStock += 2;}
			else if(getIndex == 3){UserData.diamondStock += 3;}
			else if(getIndex == 4){UserData.diamondStock += 2;}
			else if(getIndex == 5){UserData.diamondStock += 5;}
			else if(getIndex == 6){UserData.diamondStock += 3;}
			else if(getIndex == 7){UserData.diamondStock += 3;}
			else if(getIndex == 8){UserData.diamondStock += 5;}
			else if(getIndex == 9){UserData.diamondStock += 3;}
			else{UserData.diamondStock += 10;}
			//初プレイへの正当性付与
			UserData.isFirstPlay_ThisGame(true);
			//ダイヤ保有数表示を更新
			getClass.subAreaManager.upDateTextOfDiamond();
			//ゴールドメダル保有数表示を更新
			getClass.subAreaManager.upDateTextOfGoldMedal();
			//ここまで来ていればtextWindowへのタッチが消費されているはずなので、isTouchActiveを許可へ
			isTouchActive_TextFrame = true;
		}
		
		public void touchDown_FG_Welcome_NEXT()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(changeDisplayPack_IE(fg_WelcomePack,fg_ReadMePack));
				// Marks the first-play route that the login-bonus close handler checks.
				isFirstPlay = true;
			}
		}
		
		public void touchDown_FG_ReadMe_OK()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(changeDisplayPack_IE(fg_ReadMePack,fg_RulePack));
			}
		}
		
		public void touchDown_FG_Rule_NO()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				// Leaves through EventManager's scene change; the text-frame flag stays cleared
				// because the scene is ending.
				StartCoroutine(getClass.eventManager.changeSceneToTitle_IE());//タイトルシーンへ移行
			}
		}

		public void touchDown_FG_Rule_YES()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(changeDisplayPack_IE(fg_RulePack,fg_StartPack));
			}
		}
		
		public void touchDown_FG_Start_NO()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				// Declining skips the how-to pages and goes straight to the coin gift.
				StartCoroutine(changeDisplayPackTo_FG_GiveCoin_IE(fg_StartPack));
			}
		}
		
		/// <summary>
		/// Accepting goes through the three how-to pages before reaching the same coin gift.
		/// </summary>
		public void touchDown_FG_Start_YES()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(changeDisplayPack_IE(fg_StartPack,fg_HowToPlay01Pack));
			}
		}
		
		public void touchDown_FG_HowToPlay01_NEXT()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(changeDisplayPack_IE(fg_HowToPlay01Pack,fg_HowToPlay02Pack));
			}
		}
		
		public void touchDown_FG_HowToPlay02_NEXT()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(changeDisplayPack_IE(fg_HowToPlay02Pack,fg_HowToPlay03Pack));
			}
		}
		
		public void touchDown_FG_HowToPlay03_OK()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				// The last how-to page joins the declining route at the coin gift.
				StartCoroutine(changeDisplayPackTo_FG_GiveCoin_IE(fg_HowToPlay03Pack));
			}
		}
		
		public void touchDown_FG_GiveCoin_OK()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				// Ends the first-play chain and moves on to the login bonus.
				StartCoroutine(hide_FG_GiveCoinWithFrame_IE());
			}
		}
		
		public void touchDown_LB_GetItem_CLOSE()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				//ボーナス購入可能な期間なら
				if(UserData.getTimeLeftPurchaseDiamondBonus <= 0 ||
				   UserData.getTimeLeftPurchaseGoldMedalBonus <= 0 ||
				   UserData.getTimeLeftPurchaseTicketBonus <= 0)
				{
					//初プレイ時以外はチャンスボーナスを表示
					if(!isFirstPlay)
					{
						// Swaps content inside the open frame rather than closing it.
						StartCoroutine(changeDisplayPack_IE(lb_GetItemPack,chanceBonusPack));
					}
					//初プレイ時はチャンスボーナスを表示せずにシーンを出て行く
					else
					{
						StartCoroutine(hide_AnyPackWithFrame_IE(lb_GetItemPack));
					}
				}
				//ボーナス購入可能な期間で無いならば、このままシーンを出て行く
				else
				{
					StartCoroutine(hide_AnyPackWithFrame_IE(lb_GetItemPack));
				}
			}
		}
		
		public void touchDown_ChanceBonus_NO()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				// Stamped with local time only on decline; accepting leaves the scene without this
				// stamp.
				UserData.timeOfTheLastNotifiedOfChanceBonus = System.DateTime.Now;//保存（次にチャンスボーナスが流れるタイミングはコレを起点に計算する）
				StartCoroutine(hide_AnyPackWithFrame_IE(chanceBonusPack));
			}
		}
		
		public void touchDown_ChanceBonus_YES()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(getClass.eventManager.changeSceneToPurchase_IE());//購入シーンへ移行
			}
		}
		
		public void touchDown_LetGoingOut_NO()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				// Declining the outing just closes the frame.
				StartCoroutine(hide_AnyPackWithFrame_IE(letGoingOutPack));
			}
		}
		
		public void touchDown_LetGoingOut_YES()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				// Both this handler and the invitation's YES start the outing.
				StartCoroutine(getClass.eventManager.changeSceneToGoingOut_IE());//今日の営業を開始するシーンへ移行
			}
		}
		
		public void touchDown_Invitation_NO()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(hide_AnyPackWithFrame_IE(invitationPack));
			}
		}
		
		public void touchDown_Invitation_YES()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(getClass.eventManager.changeSceneToGoingOut_IE());//今日の営業を開始するシーンへ移行
			}
		}
		
		public void touchDown_Copyright_CLOSE()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine(hide_AnyPackWithFrame_IE(copyrightPack));
			}
		}
		
		public void touchDown_AskReview_NO()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				UserData.isNoticeOfReview = true;//保一応保存しておく（問答無用でもう呼び掛けないのだが…）
				StartCoroutine(hide_AnyPackWithFrame_IE(askReviewPack));
			}
		}
		
		/// <summary>
		/// Swaps straight to the thanks pack with no delay and adds 10 diamonds with an immediate
		/// display refresh.
		/// </summary>
		public void touchDown_AskReview_YES()
		{
			if(isTouchActive_TextFrame)
			{
				UserData.isNoticeOfReview = false;
				UserData.diamondStock += 10;
				getClass.subAreaManager.upDateTextOfDiamond();
				askReviewPack.SetActive(false);
				thanksForReviewPack.SetActive(true);
				// Exactly one language text is turned on, chosen by the system language.
				if(CheckKit.isJapaneseSystem){thr_Text_JP.SetActive(true);}
				else{thr_Text_EN.SetActive(true);}
				// Opens the store page for the running platform; on any other platform no page
				// opens.
				if(BodyInformation.isPlaying_iOS)
				{
					Debug.Log("playing iOS");
					Application.OpenURL("https://itunes.apple.com/jp/app/example-app/id0000000000?mt=8");
				}
				else if(BodyInformation.isPlaying_Android)
				{
					Debug.Log("playing Android");
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");
				}
			}
		}
		
		public void touchDown_ThanksForReview_CLOSE()
		{
			if(isTouchActive_TextFrame)
			{
				isTouchActive_TextFrame = false;//複数回の呼び出しを防ぐ意味を兼ねる事も出来る
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				// Closing the thanks pack hands touch back to the main screen, like the other
				// closes.
				StartCoroutine(hide_AnyPackWithFrame_IE(thanksForReviewPack));
			}
		}
		
		void Start()
		{
			// Resolved in Start; every handler and coroutine goes through getClass, so none can
			// run before this point.
			getClass = GetClass.self;
		}
	}
}
