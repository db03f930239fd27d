/*
 * Arranges three card transforms across three slots (left, centre, right) and rotates them through
 * the slots as the pointer drags sideways. OnClick, OnDrag and OnPointUp read buttonEvent.deltaPos
 * and hand it to FingerDown, FingerMove and FingerUp, which share downPos, deltaDis and aCurPos,
 * the slot each card holds. During a drag the cards are placed directly; after release, Update
 * eases them toward the slot targets that FingerUp sets.
 */
using UnityEngine;

	public class CardScroll : MonoBehaviour {
		public UIButtonMixEvent buttonEvent;
		public float moveSpeed= 5;
		private Vector3[] aPos= {
			new Vector3 (-240, 0, 0),
			new Vector3 (0, 0, 0),
			new Vector3 (240, 0, 0)
		};
		private Vector3[] aScale= {
			new Vector3 (0.8f,0.8f,0.8f),
			new Vector3 (1.0f,1.0f,1.0f),
			new Vector3 (0.8f,0.8f,0.8f)
		};
		public Transform[] img=new Transform[3];
		private int[] aNext= new int[3];
		/// <summary>
		/// Sibling index per slot for each drag direction; the centre slot gets 3, the highest, so
		/// the centre card draws on top.
		/// </summary>
		private int[] aCenciR= {1,3,2};
		private int[] aCenciL= {2,3,1};
		private int[] aCurPos = { 0, 1, 2 };
		private Vector3[] aTarPos = new Vector3[3];
		private Vector3[] aTarScale = new Vector3[3];
		private Vector3 downPos;
		private bool downFlag;
		private float deltaDis;
		public enum fingerStatus
		{
			fingerdown,
			fingermoving,
			fingerup
		}
		private fingerStatus fingerstatus; // 用枚举来确定手指状态


		// Use this for initialization
		void Start () {
			
			for (int a=0; a<img.Length; a++) {
				aTarPos [a] = aPos [a];
				aTarScale [a] = aScale [a];
				img [a].SetSiblingIndex (aCenciR [a]);
			}
			fingerstatus = fingerStatus.fingerup;
		}

		[Beebyte.Obfuscator.SkipRename]
		public   void OnClick () {
			fingerstatus = fingerStatus.fingerdown;
			Vector2 delta = buttonEvent.deltaPos;
			FingerDown(new Vector3(delta.x,delta.y,0));
		}
		[Beebyte.Obfuscator.SkipRename]
		public void OnDrag() {
			fingerstatus = fingerStatus.fingermoving;
			Vector2 delta = buttonEvent.deltaPos;
			FingerMove(new Vector3(delta.x,delta.y,0));
		}
		[Beebyte.Obfuscator.SkipRename]
		public void OnPointUp()
		{
			fingerstatus = fingerStatus.fingerup;
			Vector2 delta = buttonEvent.deltaPos;
			FingerUp(new Vector3(delta.x,delta.y,0));
		}


		void FingerDown(Vector3 pos){
			// 按下时记下手指按下的位置
			downPos = pos;
			downFlag = true;
		}
		void FingerMove(Vector3 pos){
			// 手指滑动的距离
			deltaDis = (pos - downPos).x ;
			if (downFlag) {
				// Each drag past 100 units commits one slot step and resets downPos, so dragging
				// from x 0 to 130 moves every card one slot right and restarts interpolation at 0.
				if (Mathf.Abs ((pos - downPos).x) / 100 > 1) {
					for (int a = 0; a < 3; a++) {
						if (deltaDis > 0) {
							aCurPos [a] = (aCurPos [a] + 1) == 3 ? 0 : aCurPos [a] + 1;
						}
						if (deltaDis < 0) {
							aCurPos [a] = (aCurPos [a] - 1) == -1 ? 2 : aCurPos [a] - 1;
						}
						downPos = pos;
					}
						
				}
				// Each card sits between its slot and the next slot in the drag direction, with t
				// equal to the drag distance over 100.
				for (int a = 0; a < 3; a++) {
					if (deltaDis > 0f) {
						aNext [a] = (aCurPos [a] + 1) == 3 ? 0 : aCurPos [a] + 1;
						img [a].SetSiblingIndex (aCenciR [aNext [a]]);
						img [a].localPosition = Vector3.Lerp (aPos [aCurPos [a]], aPos [aNext [a]], (pos - downPos).x / 100);
						img [a].localScale = Vector3.Lerp (aScale [aCurPos [a]], aScale [aNext [a]], (pos - downPos).x / 100);
					}
					if (deltaDis < 0f) {
						aNext [a] = (aCurPos [a] - 1) == -1 ? 2 : aCurPos [a] - 1;
						img [a].SetSiblingIndex (aCenciL [aNext [a]]);
						img [a].localPosition = Vector3.Lerp (aPos [aCurPos [a]], aPos [aNext [a]], (downPos - pos).x / 100);
						img [a].localScale = Vector3.Lerp (aScale [aCurPos [a]], aScale [aNext [a]], (downPos - pos).x / 100);
					}
				}


			}
		}
		void FingerUp(Vector3 pos){
			// Releasing past half a step commits one more step: 60 units moves on, while 40 units
			// falls back to the current slots.
			if (Mathf.Abs ((pos - downPos).x) / 100 > 0.5f) {
				for (int a = 0; a < 3; a++) {
					if (deltaDis > 0) {
						aCurPos [a] = (aCurPos [a] + 1) == 3 ? 0 : aCurPos [a] + 1;
					}
					if (deltaDis < 0) {
						aCurPos [a] = (aCurPos [a] - 1) == -1 ? 2 : aCurPos [a] - 1;
					}
					downPos = pos;
				}
			}

			for (int a = 0; a < 3; a++) {
				aTarPos [a] = aPos [aCurPos [a]];
				aTarScale [a] = aScale [aCurPos [a]];
				if (deltaDis > 0) {
					img [a].SetSiblingIndex (aCenciR [aCurPos [a]]);

				}
				if (deltaDis < 0) {
					img [a].SetSiblingIndex (aCenciL [aCurPos [a]]);
				}
			}
			downFlag = false;
		}

		// Update is called once per frame
		void Update () {
			// At moveSpeed 5 and 60 frames per second, each frame covers about 8 percent of the
			// remaining distance, while scale snaps at once.
			if (fingerstatus .Equals(fingerStatus.fingerup)) {
				for (int i=0;i<3;i++){
					img[i].localPosition = Vector3.Lerp(img[i].localPosition, aTarPos[i], Time.deltaTime * moveSpeed);
					img [i].localScale = aTarScale [i];
				
				}
			}
		}
	}
