/*
 * Shows a horizontal row of deco icons with their stock counts while keeping only a window of them
 * active. Start sizes the content for every entry in decoKit.stockDict, clones the itemBase
 * template once per entry in a row, and labels each clone with its count. Update turns how far the
 * content has moved left into a first index and calls upDateItemBaseList when it changes, which
 * activates a fixed run of clones from there. changeStock adjusts one clone's count and label
 * after Start has built the clones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace buildStore
{
	public class InfinityDecoScroll_SE : MonoBehaviour {

		public int maskWindowWidth = 600;
		private List<GameObject> itemBaseList = new List<GameObject>();
		private GetClass getClass;
		public GameObject itemBase;
		private RectTransform selfRectT;
	
		private float firstSelfX;
		private float itemBaseWidth;
		private int totalItemIndex;
		private int nowShowingFirstItemIndex;
		private int totalDisplayItemNumber;

		/// <summary>
		/// Maps each deco type to its available count. Clone order follows this dictionary's
		/// enumeration order, and totalItemIndex is its Count.
		/// </summary>
		Dictionary<DecoKit.DecoType,int> stockDict;

		private float getNowSelfX
		{
			get {
				return selfRectT.localPosition.x;
			}
		}

		//初期化段階で、itemBaseの個数によって親要素であるSelfのwidthを拡張する
		private void updateSelfWidthForAllItemBase()
		{
			Vector2 tmpSize = selfRectT.sizeDelta;
			tmpSize.x = itemBaseWidth * totalItemIndex;
			selfRectT.sizeDelta = tmpSize;
		}

		//ノーマルな状態でItemBaseを表示している時に、ページングして表示する為の情報を事前に設定する必要がある。
		private void setUpItemBaseList()
		{
			Vector3 tmpPosition = new Vector3( 0, 0, 0);

			int itemIndexCounter = 0;
			foreach( KeyValuePair<DecoKit.DecoType,int> pair in stockDict )
			{
				int newX = itemIndexCounter * (int)itemBaseWidth;
				tmpPosition.x = newX;
				GameObject newItemBase = MakeKit.cloneObject(itemBase,tmpPosition,true);
				ItemBaseData_SE itemBaseData = newItemBase.GetComponent<ItemBaseData_SE>();
				Sprite spriteImage = DecoKit.getIconSprite(pair.Key);
				itemBaseData.iconImage.sprite = spriteImage;
				itemBaseData.triggerImage.sprite = spriteImage;
				itemBaseData.itemIndex = itemIndexCounter;
				itemBaseData.typeIndex = (int)pair.Key;
				// The label shows the count after an x, for example x3, and activeStockNumber
				// starts from the same value.
				itemBaseData.activeStockText.text = "x" + pair.Value.ToString();
				//マスター用の上限ストック数を入れる
				itemBaseData.activeStockNumber = pair.Value;
				itemBaseList.Add(newItemBase);
				newItemBase.SetActive(false);
				// The counter supplies the row position, since foreach over the dictionary has no
				// index.
				itemIndexCounter++;

			}
			itemBase.SetActive(false);

		}

		//インフィニティーの状態にするために表示できる数を表示するうえで、ウィンドウがilと(最大i+1個表示される)
		//最大表示可数=Mask(窓)横幅 ÷ itemBase横幅を計算
		private void setUpTotalDisplayItemNumber()
		{
			int maxDisplayAmount = (int)(maskWindowWidth/itemBaseWidth);
			// The division truncates: 600 / 130 is about 4.6 and becomes 4, so 4 + 1 + 4 = 9
			// clones are active at a time.
			totalDisplayItemNumber = maxDisplayAmount + 1 + 4;
		}

		private void upDateItemBaseList(int startListIndex)
		{
			// With 15 clones and 9 active, any start above 6 becomes 6; with fewer clones than the
			// run there is no clamp.
			int toLastItemIndex = itemBaseList.Count - totalDisplayItemNumber;
			if(startListIndex > toLastItemIndex)
			{
				if(toLastItemIndex >= 0)
				{
					startListIndex = toLastItemIndex;
				}
			}
			nowShowingFirstItemIndex = startListIndex;
			//チェック
			//最初の番号が[2]は存在し、ITEM[1]が存在
			//最初の番号が[1]は存在し、ITEM[0]が存在
			//最初の番号が[0]は存在
			if(startListIndex>1)
			{
				// Runs only for a start above 1, so at start 1 clone 0 keeps its current state.
				for (int i = startListIndex-1; i >= 0; i--) 
				{
					GameObject tmpItemBase = itemBaseList[i];
					if(tmpItemBase.activeSelf)
					{
						tmpItemBase.SetActive(false);
					}

				}
			}


			for (int j = 0; j < totalDisplayItemNumber; j++) 
			{
				if(startListIndex < itemBaseList.Count)
				{
					GameObject tmpItemBase = itemBaseList[startListIndex];
					tmpItemBase.SetActive(true);
				}
				startListIndex++;
			}

			//startListIndexをインクリメントを繰り返して最後の番号までチェック
			//それらをfalse
			if(startListIndex < itemBaseList.Count)
			{
				for (int k = startListIndex; k < itemBaseList.Count; k++) 
				{
					GameObject tmpItemBase = itemBaseList[k];
					if(tmpItemBase.activeSelf)
					{
						tmpItemBase.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Adds plus to the first clone whose typeIndex equals the type's integer value and
		/// rewrites its label, so 3 with plus -1 shows x2. There is no lower bound, and a type with
		/// no clone changes nothing.
		/// </summary>
		public void changeStock(DecoKit.DecoType type,int plus)
		{
			//一致するアイテムが見つかったら
			for (int i = 0; i < itemBaseList.Count; i++) 
			{
				GameObject tmpItemBase = itemBaseList[i];
				ItemBaseData_SE itemBaseData = tmpItemBase.GetComponent<ItemBaseData_SE>();
				if( (int)type == itemBaseData.typeIndex)
				{
					itemBaseData.activeStockNumber = itemBaseData.activeStockNumber + plus;
					itemBaseData.activeStockText.text = "x" + itemBaseData.activeStockNumber.ToString();
					break;
				}
			}
		}


		void Start () 
		{	
			getClass = GetClass.self;
			selfRectT = this.gameObject.GetComponent<RectTransform>();
			firstSelfX = selfRectT.localPosition.x;
			stockDict = getClass.decoKit.stockDict;
			totalItemIndex = stockDict.Count;
			itemBaseWidth = itemBase.GetComponent<RectTransform>().sizeDelta.x;
			updateSelfWidthForAllItemBase();
			setUpTotalDisplayItemNumber();
			setUpItemBaseList();
			upDateItemBaseList(0);
		}


		void Update ()
		{
			
			// Same mapping as the chara list: with 80-wide items, an offset of 250 steps to 170
			// and then 90, giving index 2.
			int afterValue = (int) (firstSelfX-getNowSelfX);
			//現在の連れ座標の保存
			int nowRoundIndex = 0;
			if(afterValue>itemBaseWidth*2)
			{
				int twoItemsWidth = (int)(itemBaseWidth*2);
				while(afterValue > twoItemsWidth)
				{
					afterValue = afterValue - (int)itemBaseWidth;
					nowRoundIndex = nowRoundIndex +1;
				}
			}

			// The list is rebuilt only on a change of index, compared against the clamped start
			// stored last time.
			if(nowRoundIndex != nowShowingFirstItemIndex)
			{
				upDateItemBaseList(nowRoundIndex);
			}
		}



	}
}
