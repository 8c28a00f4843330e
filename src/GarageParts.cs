/*
 * Garage UI parts. Scroller delegates feed EnhancedScroller with cells from the Garage singleton's
 * car list, or from the current car's paint and wheel lists. Item cells post ChangeColor or
 * ChangeWheel notifications when clicked. The first-purchase button hides itself once the
 * PlayerPrefs flag is set and hands the reward to Garage.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;
using GameDataEditor;

public class ThreeStateButton : MonoBehaviour
{
	public Button _button;
	public bool choosed;

	public void SetChoosed (bool value)
	{
		choosed = value;
	}
}

public class BuyCarControl : MonoBehaviour, IEnhancedScrollerDelegate
{
	public EnhancedScroller scroller;
	public EnhancedScrollerCellView cellViewPrefab;

	void Awake ()
	{
		scroller.Delegate = this;
	}

	public int GetNumberOfCells (EnhancedScroller s)
	{
		// One cell per car in Garage.single.cars. Each car view gets only a name with its index,
		// not the car data.
		return Garage.single.cars.Count;
	}

	public float GetCellViewSize (EnhancedScroller s, int dataIndex)
	{
		return 100;
	}

	public EnhancedScrollerCellView GetCellView (EnhancedScroller s, int dataIndex, int cellIndex)
	{
		EnhancedScrollerCellView view = s.GetCellView (cellViewPrefab);
		view.name = "Car " + dataIndex;
		return view;
	}

	public void freshData ()
	{
		scroller.ReloadData ();
	}

	public void JumpTo (int i)
	{
		scroller.JumpToDataIndex (i);
	}
}

public abstract class CarItemControl : MonoBehaviour, IEnhancedScrollerDelegate
{
	public EnhancedScroller scroller;
	public CarItemsView cellViewPrefab;

	protected abstract CarItemsView.ItemType type { get; }

	/// <summary>
	/// Subclasses choose paint or wheel through type, and each list lookup below branches on it.
	/// </summary>
	bool paint { get { return type == CarItemsView.ItemType.paint; } }

	protected void Awake ()
	{
		scroller.Delegate = this;
	}

	public int GetNumberOfCells (EnhancedScroller s)
	{
		GDECarData car = Garage.single.GetNowCar ();
		// Counts come from the car that Garage reports as current, so switching cars changes the
		// list length.
		return paint ? car.paint_list.Count : car.wheel_list.Count;
	}

	public float GetCellViewSize (EnhancedScroller s, int dataIndex)
	{
		return 100;
	}

	public EnhancedScrollerCellView GetCellView (EnhancedScroller s, int dataIndex, int cellIndex)
	{
		GDECarData car = Garage.single.GetNowCar ();
		CarItemsView view = s.GetCellView (cellViewPrefab) as CarItemsView;
		view.name = (paint ? "Paint " : "Wheel ") + dataIndex;
		// The cell gets the item at dataIndex from the current car's list, plus the type that
		// decides which notification it posts.
		view._data = paint ? car.paint_list [dataIndex] : car.wheel_list [dataIndex];
		view.type = type;
		return view;
	}

	/// <summary>
	/// Rebuilds the cells. With reload true, it also jumps to the current car's selected paint or
	/// wheel.
	/// </summary>
	public void FreshView (bool reload)
	{
		scroller.ReloadData ();
		if (reload)
			JumpTo (paint ? Garage.single.GetNowPaintNumber () : Garage.single.GetNowWheelNumber ());
	}

	public void JumpTo (int i)
	{
		scroller.JumpToDataIndex (i);
	}
}

public class PaintItemControl : CarItemControl
{
	protected override CarItemsView.ItemType type { get { return CarItemsView.ItemType.paint; } }
}

public class WheelItemControl : CarItemControl
{
	protected override CarItemsView.ItemType type { get { return CarItemsView.ItemType.wheel; } }
}

public class CarItemsView : EnhancedScrollerCellView
{
	public enum ItemType { paint, wheel }
	public GDEItemData _data;
	public ItemType type;

	public void OnClick ()
	{
		// Observers registered under the chosen name receive it through SendMessage on a method of
		// that name.
		NotificationCenter.DefaultCenter.PostNotification (this, type == ItemType.paint ? "ChangeColor" : "ChangeWheel");
	}
}

public class FirstPurchaseCheckButton : ZallalinComponent
{
	/// <summary>
	/// Reads the flag on every access; 1 means the first purchase was made.
	/// </summary>
	bool made { get { return PlayerPrefs.GetInt ("FirstPurchase", 0) == 1; } }

	public bool CheckButtonState ()
	{
		gameObject.SetActive (!made);
		return !made;
	}

	public void OnClick ()
	{
		ZallalinSDK.Instance ().BillItem (this, "firstpurchase");
	}

	/// <summary>
	/// Stores the flag first, then hides the button, then grants the reward through Garage.
	/// </summary>
	public override void BuySucceeded ()
	{
		PlayerPrefs.SetInt ("FirstPurchase", 1);
		CheckButtonState ();
		Garage.single.firstPurchaseReward ();
	}
}
