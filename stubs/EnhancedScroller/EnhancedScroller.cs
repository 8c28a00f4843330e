// Plain stand-in for the looping list scroller: six cell views laid around the current data index.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EnhancedUI.EnhancedScroller {
	public interface IEnhancedScrollerDelegate {
		int GetNumberOfCells (EnhancedScroller s);
		float GetCellViewSize (EnhancedScroller s, int dataIndex);
		EnhancedScrollerCellView GetCellView (EnhancedScroller s, int dataIndex, int cellIndex);
	}

	public class EnhancedScrollerCellView : MonoBehaviour {
		public int dataIndex;
		public int cellIndex;
		public virtual void RefreshCellView () {}
	}

	public class EnhancedScroller : MonoBehaviour, IEndDragHandler {
		public IEnhancedScrollerDelegate Delegate { get; set; }
		public System.Action<int> DragEndEvent;
		public List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView> ();
		int index;

		int Count { get { return Delegate == null ? 0 : Delegate.GetNumberOfCells (this); } }

		public void ReloadData ()
		{
			if (Delegate == null) return;
			foreach (EnhancedScrollerCellView c in activeCellViews) if (c) Destroy (c.gameObject);
			activeCellViews = new List<EnhancedScrollerCellView> ();
			int n = Count;
			if (n == 0) return;
			index = System.Math.Clamp (index, 0, n - 1);
			// This stub always builds six cells and never calls GetCellViewSize; the library sizes
			// its visible cells from that method.
			for (int k = 0; k < 6; k++) {
				int d = ((index + k - 3) % n + n) % n;
				EnhancedScrollerCellView c = Delegate.GetCellView (this, d, k);
				c.dataIndex = d;
				c.cellIndex = k;
				activeCellViews.Add (c);
			}
		}

		public void JumpToDataIndex (int i) { index = i; ReloadData (); }

		public EnhancedScrollerCellView GetCellView (EnhancedScrollerCellView prefab)
		{
			// This stub always makes a fresh copy, whereas the library recycles cell views.
			GameObject g = (GameObject)Instantiate (prefab.gameObject);
			g.transform.SetParent (transform, false);
			return (EnhancedScrollerCellView)g.GetComponent (prefab.GetType ());
		}

		public void OnEndDrag (PointerEventData e)
		{
			int n = Count;
			if (n == 0) return;
			index = ((index + (e.delta.x < 0 ? 1 : e.delta.x > 0 ? -1 : 0)) % n + n) % n;
			ReloadData ();
			DragEndEvent?.Invoke (index);
		}
	}
}
