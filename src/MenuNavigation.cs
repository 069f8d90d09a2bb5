using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lets a player step a highlight over a grid of Transforms. Rows are outer, columns inner; indices
/// stored as Vector2 use x for row and y for column.
/// </summary>
[AddComponentMenu("Ixrebex/Utils/UI/MenuNavigation")]
public class MenuNavigation : MonoBehaviour
{
	[Serializable]
	public class NavigationRow
	{
		/// <summary>
		/// Entries may be any Transform. InvokeCurrentButton looks for a BetterButton on it or its
		/// children.
		/// </summary>
		public List<Transform> columns = new List<Transform>();
	}

	[Serializable]
	public class RemoveableObjects
	{
		public UnityPlatforms uPlatforms = RemoveableObjects.UnityPlatforms.All;
		/// <summary>
		/// x is the row and y is the column, both cast to int when read.
		/// </summary>
		public Vector2 btnToRemove = new Vector2(0, 0);

		public enum UnityPlatforms
		{
			All,
			Standalone_All,
			Standalone_Win,
			Standalone_OSX,
			Standalone_Linux,
			Webplayer,
			iOS,
			Android,
		}
	}

	public enum NavDirection
	{
		Vertical,
		Horizontal,
		Both,
	}

	public enum PlayerInput
	{
		All,
		Player1,
		Player2,
		Player3,
		Player4,
	}

	public List<NavigationRow> rows = new List<NavigationRow>();
	public List<RemoveableObjects> removable = new List<RemoveableObjects>();
	public PlayerInput pInput = PlayerInput.All;
	public NavDirection direction;
	public bool wrapHighlight;
	public Transform buttonHighlight;

	//button
	private bool startedButton = false;
	/// <summary>
	/// Refreshed every Update from the chosen player's input; DelayButtonChange reads these while
	/// it waits.
	/// </summary>
	private float LS_X, LS_Y;
	private float DP_X, DP_Y;

	//selectors
	private int mRowIndex = 0;
	private int mColumnIndex = 0;

	//bad index pool
	private List<Vector2> mSkippedIndex = new List<Vector2>();

	//grid vars
	private int mTotalItems = 0;
	private int mMaxColumns = 0;

	/// <summary>
	/// The row ColumnMax last got with a valid index. It falls back to this row when asked about an
	/// out-of-range row.
	/// </summary>
	private int mLastColMaxRow = 0;

	//error detection
	private bool bGlobalError = false;

	//button position history
	private List<Vector2> mHistory = new List<Vector2>();
	private int mLastRow = 0;
	private int mLastCol = 0;

	private BetterButton mButton;

	#region updated for real time can use evaluation
	/// <summary>
	/// Setting canUse also shows or hides the highlight, so assign the property rather than the
	/// field.
	/// </summary>
	private bool m_canUse = true;

	public bool canUse {
		get{ return m_canUse; }
		set{ 
			m_canUse = value;
			if (buttonHighlight != null) {
				ObjectManager.Set_Active (buttonHighlight.gameObject, m_canUse);
			}
		}
	}
	#endregion

	#region updated 10/9/17
	public int buttonPosition {
		get{ return TableIndex; }
	}

	public int ColumnIndex{
		get {return mColumnIndex; }
	}

	public int RowIndex{
		get {return mRowIndex; }
	}

	/// <summary>
	/// The row-major index with every row padded to the widest row: with 3 columns, row 2 column 1
	/// gives 2 + 1 + 2*2 = 7, whatever the width of row 2 itself.
	/// </summary>
	public int TableIndex {
		get {
			int index = 0;
            if (RowIndex >= 0 && RowIndex <= RowMax()) {
                index = RowIndex + ColumnIndex + ((mMaxColumns - 1) * RowIndex);
			} else {
				index = -1;
			}
			return index;
		}
	}

	#endregion

	/// <summary>
	/// The order matters. Skipped indices must exist before the first valid index is looked for.
	/// </summary>
	void Start()
	{
		SetupRemovableObjects();
		MakeColumnsEqual();
		SetInitialPosition();
	}

	/// <summary>
	/// Setups the removable objects for game optimization by finding the bad indices
	/// and also verifies if script is setup correctly
	/// </summary>
	private void SetupRemovableObjects()
	{


		for(int i = 0; i < rows.Count; i++)
		{
			// mTotalItems adds to its running value and is never reset, so it counts correctly
			// only on the first call.
			mTotalItems += rows[i].columns.Count;
		}

		// Only the number of entries is compared, so duplicate entries can trigger this too.
		if(removable.Count == mTotalItems)
		{
			Debug.LogError("MenuNavigation: Everything is set to be skipped! You need at least 1 button available!!!");
			bGlobalError = true;
			return;
		}


		for(int i = 0; i < removable.Count; i++)
		{
			int r = (int)removable[i].btnToRemove.x;
			int c = (int)removable[i].btnToRemove.y;
			if(r > RowMax() || r < 0)
			{
				Debug.LogError("MenuNavigation: Removable Button " + i + " has an invalid row index!!!");
				bGlobalError = true;
				return;
			}
			if(c > ColumnMax(r) || c < 0)
			{
				Debug.LogError("MenuNavigation: Removable Button " + i + " has an invalid column index!!!");
				bGlobalError = true;
				return;
			}

			GameObject go = null;
			// columns[c] is in range, because the check above uses ColumnMax(r), which is this
			// row's count minus one.
			if(rows[r] != null && rows[r].columns[c] != null)
			{
				go = rows[r].columns[c].gameObject;
				if(go != null && RunsOn(removable[i].uPlatforms))
				{
					// An entry hides the button and marks it skipped only on its own platform.
					switch(removable[i].uPlatforms)
					{
						case RemoveableObjects.UnityPlatforms.All:
							ObjectManager.Set_Active(go, false);
							mSkippedIndex.Add(removable[i].btnToRemove);
							break;
						case RemoveableObjects.UnityPlatforms.Android:
							goto case RemoveableObjects.UnityPlatforms.All;
						case RemoveableObjects.UnityPlatforms.iOS:
							goto case RemoveableObjects.UnityPlatforms.All;
						case RemoveableObjects.UnityPlatforms.Standalone_All:
							ObjectManager.Set_Active(go, false);
							mSkippedIndex.Add(removable[i].btnToRemove);
							break;
						case RemoveableObjects.UnityPlatforms.Standalone_Linux:
							goto case RemoveableObjects.UnityPlatforms.All;
						case RemoveableObjects.UnityPlatforms.Standalone_OSX:
							goto case RemoveableObjects.UnityPlatforms.All;
						case RemoveableObjects.UnityPlatforms.Standalone_Win:
							ObjectManager.Set_Active(go, false);
							mSkippedIndex.Add(removable[i].btnToRemove);
							break;
						case RemoveableObjects.UnityPlatforms.Webplayer:
							goto case RemoveableObjects.UnityPlatforms.All;
						
					}
				}
			}
		}
	}

	#region script additions/removals
	/// <summary>
	/// Adds a removable object to the list and also checks for validity and bad indeces
	/// </summary>
	/// <param name="rObject">infered GameObject to add to removable list</param>
	/// <param name="index">infered position in grid to remove</param>
	/// <param name="platform">infered unity platform to remove</param>
	public void AddRemovableObject(GameObject rObject, Vector2 index, RemoveableObjects.UnityPlatforms platform)
	{
		// No bounds check happens first, so an out-of-range index throws before the error is
		// logged.
		if(rows[(int)index.x] == null || rows[(int)index.x].columns[(int)index.y] == null)
		{
			Debug.LogError("MenuNavigation: The provided index does not exist!");
			return;
		}
		if(rObject == null)
		{
			Debug.LogError("MenuNavigation: The provided GameObject is null!");
			return;
		}

		// On its own platform this also hides the object and marks the index skipped right away.
		RemoveableObjects removableObject = new RemoveableObjects();
		removableObject.btnToRemove = index;
		removableObject.uPlatforms = platform;
		removable.Add(removableObject);

		if(RunsOn(platform))
		{
			ObjectManager.Set_Active(rObject, false);
			mSkippedIndex.Add(index);
		}
	}

	/// <summary>
	/// Whether the game runs on this platform, so that an entry for it is removed.
	/// </summary>
	private static bool RunsOn(RemoveableObjects.UnityPlatforms platform)
	{
		RuntimePlatform running = Application.platform;
		switch(platform)
		{
			case RemoveableObjects.UnityPlatforms.Standalone_All:
				return running == RuntimePlatform.WindowsPlayer || running == RuntimePlatform.OSXPlayer || running == RuntimePlatform.LinuxPlayer;
			case RemoveableObjects.UnityPlatforms.Standalone_Win:
				return running == RuntimePlatform.WindowsPlayer;
			case RemoveableObjects.UnityPlatforms.Standalone_OSX:
				return running == RuntimePlatform.OSXPlayer;
			case RemoveableObjects.UnityPlatforms.Standalone_Linux:
				return running == RuntimePlatform.LinuxPlayer;
			case RemoveableObjects.UnityPlatforms.Webplayer:
				return running == RuntimePlatform.WindowsWebPlayer || running == RuntimePlatform.OSXWebPlayer;
			case RemoveableObjects.UnityPlatforms.iOS:
				return running == RuntimePlatform.IPhonePlayer;
			case RemoveableObjects.UnityPlatforms.Android:
				return running == RuntimePlatform.Android;
		}
		return true;
	}

	/// <summary>
	/// Removes the index of a removable object from the bad index pool
	/// </summary>
	/// <param name="rObject">infered GameObject in the list.</param>
	/// <param name="index">infered index to bring back into the flow of navigation.</param>
	public void RemoveRemovableObject(GameObject rObject, Vector2 index)
	{
		if(rObject == null)
		{
			Debug.LogError("MenuNavigation: The provided GameObject is null!");
			return;
		}

		// Removing from the back, so that every entry for this index goes, duplicates too.
		for(int i = removable.Count - 1; i >= 0; i--)
		{
			if(index.x == removable[i].btnToRemove.x && index.y == removable[i].btnToRemove.y)
				removable.RemoveAt(i);
		}
		ObjectManager.Set_Active(rObject, true);
		for(int i = mSkippedIndex.Count - 1; i >= 0; i--)
		{
			if(index.x == mSkippedIndex[i].x)
			{
				if(index.y == mSkippedIndex[i].y)
				{
					mSkippedIndex.RemoveAt(i);
				}
			}
		}
		
	}
	#endregion

	#region MakeColumnsEqual and index functions
	/// <summary>
	/// Makes all columns equal, this is necessary to be done for maximum flexibility in the controls. Also cancels 
	/// all unequals into the pool of bad indices
	/// </summary>
	private void MakeColumnsEqual()
	{
		List<int> values = new List<int>(); //store column values

		//gather all countables
		for(int i = 0; i < rows.Count; i++)
		{
			if(rows[i] != null)
				values.Add(rows[i].columns.Count);
		}

		values.Sort();

		// With no rows values is empty, and SetInitialPosition reports it.
		int maxColumns = values.Count > 0 ? values[values.Count - 1] : 0;
		mMaxColumns = maxColumns;

		values.Clear();

		//add unequal rows 
		for(int i = 0; i < rows.Count; i++)
		{
			if(rows[i] != null && rows[i].columns.Count < maxColumns)
			{
				// Pads the short rows: with widths 3 and 1, row 1 gets (1,1) and (1,2) skipped, so
				// navigation treats the grid as 2x3.
				int previousMax = rows[i].columns.Count; //assumes continuous all the time
				for(int j = previousMax; j < maxColumns; j++)
				{
					mSkippedIndex.Add( new Vector2(i, j));
				}
			}
		}
	}
	#endregion

	#region initial position and invoke
	//done error checking
	/// <summary>
	/// Sets the initial indices. Then sets the first highlight position.
	/// </summary>
	private void SetInitialPosition()
	{
		if(rows.Count == 0)
		{
			Debug.LogError("MenuNavigation: You have not set any rows! You need at least one row.");
			bGlobalError = true;
			return;
		}
		//initial check
		bool hasZero = false;
		int errorRow = -1;
		for(int i = 0; i < rows.Count; i++)
		{
			if( rows[i] != null && rows[i].columns.Count == 0)
			{
				hasZero = true;
				errorRow = i;
			}
		}
		if(hasZero)
		{
			Debug.LogError("MenuNavigation: Row " + errorRow.ToString() + " has a column count of zero! You need at least one column in a row.");
			bGlobalError = true;
			return;
		}

		//check for nulls
		bool captured = false;
		string errorMessage = string.Empty;
		for(int i = 0; i < rows.Count; i++)
		{
			// Only the first null row or cell is reported, then setup stops.
			if(captured) break; //only use the first error to report
			if(rows[i] == null)
			{
				captured = true;
				errorMessage = "MenuNavigation: Row " + i.ToString() + " is null! Please set it.";
				break;
			}

			for(int j = 0; j < rows[i].columns.Count; j++)
			{
				if(captured) break; //only use the first error to report
				if(rows[i].columns[j] == null)
				{
					captured = true;
					errorMessage = "MenuNavigation: Row " + i.ToString() + 
						", Column " + j.ToString() + " is null! Please set it.";
					break;
				}
			}
		}

		if(captured)
		{
			Debug.LogError(errorMessage);
			bGlobalError = true;
			return;
		}

		Vector2 index = FindFirstValidIndex();
		mRowIndex = (int)index.x;
		mColumnIndex = (int)index.y;

		// Seeds the history so CheckForValidIndex always has a last good position to fall back to.
		mHistory.Add(index);
		MoveHighlight(rows[mRowIndex].columns[mColumnIndex]);

	}

	public void InvokeCurrentButton()
	{
		Transform btn = rows[mRowIndex].columns[mColumnIndex];
		BetterButton script = btn.GetComponent<BetterButton>();
		if(script != null)
		{
			InvokeCurrentButton(script);
		}
		else
		{
			BetterButton childScript = btn.GetComponentInChildren<BetterButton>();
			if(childScript != null)
			{
				InvokeCurrentButton(childScript);
			}
		}
		
	}

	public void InvokeCurrentButton( BetterButton btn)
	{
		mButton = btn;
		if(mButton != null && mButton.buttonIsInteractable)
		{
			mButton.InvokeMethod();
		}
	}

	public BetterButton GetCurrentButton()
	{
		Transform btn = rows[mRowIndex].columns[mColumnIndex];
		BetterButton script = btn.GetComponent<BetterButton>();
		if(script != null)
			return script;
		
		BetterButton childScript = btn.GetComponentInChildren<BetterButton>();
		if(childScript != null)
			return childScript;

		return null;
	}

	public MonoBehaviour GetCurrentButtonScript()
	{
		if(GetCurrentButton() != null)
			return GetCurrentButton().scriptWithMethod;
		return null;
	}

	public string GetCurrentButtonMethod()
	{
		if(GetCurrentButton() != null)
			return GetCurrentButton().methodToInvoke;
		return string.Empty;
	}
	#endregion

	#region update
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// Start sets bGlobalError on bad setup, so Update never indexes into a broken grid.
		if(bGlobalError || !canUse)
			return;

		if(rows.Count == 0) //no rows
			return;

		bool hasZero = false;
		for(int i = 0; i < rows.Count; i++)
		{
			if(rows[i] != null && rows[i].columns.Count == 0)
			{
				hasZero = true;
			}
		}
		
		if(hasZero) //if any row has a column count of zero, don't use
			return;
		
		switch(direction)
		{
			case NavDirection.Vertical:
				LS_Y = Get_LS_Y();
				DP_Y = Get_DP_Y();
				
				CheckVertical();
				
				// In Vertical mode the column index moves even for Up and Down, so a vertical menu
				// is one row with many columns.
				if(Input.GetKeyDown(KeyCode.UpArrow))
					UpdateColumn(true);
				
				if(Input.GetKeyDown(KeyCode.DownArrow))
					UpdateColumn(false);
				break;
			
			case NavDirection.Horizontal:
				LS_X = Get_LS_X();
				DP_X = Get_DP_X();
				
				CheckHorizontal();
				
				if(Input.GetKeyDown(KeyCode.LeftArrow))
					UpdateColumn(true);
				
				if(Input.GetKeyDown(KeyCode.RightArrow))
					UpdateColumn(false);
				break;
			
			case NavDirection.Both:
				LS_X = Get_LS_X();
				LS_Y = Get_LS_Y();
				
				DP_X = Get_DP_X();
				DP_Y = Get_DP_Y();
				
				CheckVertical();
				CheckHorizontal();
				
				if(Input.GetKeyDown(KeyCode.UpArrow))
					UpdateRow(true);
				
				if(Input.GetKeyDown(KeyCode.DownArrow))
					UpdateRow(false);
				
				if(Input.GetKeyDown(KeyCode.LeftArrow))
					UpdateColumn(true);
				
				if(Input.GetKeyDown(KeyCode.RightArrow))
					UpdateColumn(false);
				break;
		}

		// Repositioned every frame, so moving a button also moves the highlight.
		MoveHighlight( rows[mRowIndex].columns[mColumnIndex] );

		if(mRowIndex != mLastRow || mColumnIndex != mLastCol)
		{
			// The history keeps at most 4 entries; only the last one is ever read.
			if(mHistory.Count > 3) //only need this number for error
			{
				mHistory.RemoveAt(0);
			}

			mHistory.Add( new Vector2(mRowIndex, mColumnIndex));
		}

		mLastRow = mRowIndex;
		mLastCol = mColumnIndex;

	}
	#endregion

	#region checkers
	/// <summary>
	/// Checks the horizontal inputs from the joystick and d-pad and calls corresponding methods.
	/// These values are normalized because the sticks will not always be at exactly 1f
	/// </summary>
	private void CheckHorizontal()
	{
		// 0.9 is the deflection that counts as a press. startedButton blocks a second coroutine
		// until the first has waited once.
		if(LS_X >= 0.9f || DP_X >= 0.9f)
		{
			if(startedButton)
				return;
			StartCoroutine(DelayButtonChange(true));
		}
		
		if(LS_X <= -0.9f || DP_X <= -0.9f)
		{
			if(startedButton)
				return;
			StartCoroutine(DelayButtonChange(false));
		}
	}

	/// <summary>
	/// Checks the vertical direction inputs from the joystick and d-pad and calls corresponding methods.
	/// These values are normalized because the sticks will not always be at exactly 1f
	/// </summary>
	private void CheckVertical()
	{
		if(LS_Y >= 0.9f || DP_Y >= 0.9f)
		{
			if(startedButton)
				return;
			StartCoroutine(DelayButtonChange(true));
		}
		
		if(LS_Y <= -0.9f || DP_Y <= -0.9f)
		{
			if(startedButton)
				return;
			StartCoroutine(DelayButtonChange(false));
		}
	}
	#endregion

	#region move highlight
	/// <summary>
	/// Moves the highlight localtion to the one passed in
	/// </summary>
	/// <param name="location">A Transform to look at as the middle marker of the highlight</param>
	public void MoveHighlight(Transform location)
	{
		if(location == null) return;
		
		// Nudged 0.01 toward the camera along z so the highlight draws in front of the button.
		Vector3 pos = new Vector3(location.position.x, location.position.y, location.position.z - 0.01f);
		buttonHighlight.position = pos;
	}
	#endregion

	#region delay button navigation
	/// <summary>
	/// decrease is true for a positive axis. Vertical maps it to a lower column index and
	/// Horizontal inverts it, so right moves to a higher column. While the stick is held it waits
	/// 0.1 s once, then clears startedButton and ends, letting Check* start the next step.
	/// </summary>
	public IEnumerator DelayButtonChange(bool decrease)
	{
		startedButton = true;
		
		switch(direction)
		{
			case NavDirection.Vertical:
				UpdateColumn(decrease);
				
				if(
				      decrease ? (LS_Y >= 0.9f || DP_Y >= 0.9f) : (LS_Y <= -0.9f || DP_Y <= -0.9f)
				      )
				{
					yield return new WaitForSeconds(0.1f);
					startedButton = false;
				}
				break;
			
			case NavDirection.Horizontal:
				UpdateColumn(!decrease);
				
				if(
				      decrease ? (LS_X >= 0.9f || DP_X >= 0.9f) : (LS_X <= -0.9f || DP_X <= -0.9f)
				      )
				{
					yield return new WaitForSeconds(0.1f);
					startedButton = false;
				}
				break;
			
			case NavDirection.Both:
				
				// In Both mode the step is taken here, then the same 0.1 s wait; while the stick is
				// held, the Check* calls start the next one.
				if(decrease)
				{
					if(LS_X >= 0.9f || DP_X >= 0.9f)
					{
						UpdateColumn(!decrease);
						yield return new WaitForSeconds(0.1f);
						startedButton = false;
					}
					
					if(LS_Y >= 0.9f || DP_Y >= 0.9f)
					{
						UpdateRow(decrease);
						yield return new WaitForSeconds(0.1f);
						startedButton = false;
					}
				}
				else
				{
					if(LS_X <= -0.9f || DP_X <= -0.9f)
					{
						UpdateColumn(!decrease);
						yield return new WaitForSeconds(0.1f);
						startedButton = false;
					}
					
					if(LS_Y <= -0.9f || DP_Y <= -0.9f)
					{
						UpdateRow(decrease);
						yield return new WaitForSeconds(0.1f);
						startedButton = false;
					}
				}
				
				break;
		}
	}
	#endregion

	#region  updating
	/// <summary>
	/// Updates the row.
	/// </summary>
	/// <param name="decrease">is it an up or down?.</param>
	private void UpdateRow(bool decrease)
	{
		if(decrease)
		{
			mRowIndex--;
			CheckForValidIndex(false, decrease);
		}
		else
		{
			mRowIndex++;
			CheckForValidIndex(false, decrease);
		}
	}

	/// <summary>
	/// Updates the column.
	/// </summary>
	/// <param name="decrease">is it a left or a right?.</param>
	private void UpdateColumn(bool decrease)
	{
		if(decrease)
		{
			mColumnIndex--;
			CheckForValidIndex(true, decrease);
		}
		else
		{
			mColumnIndex++;
			CheckForValidIndex(true, decrease);
		}
	}

	/// <summary>
	/// Checks for valid index based on the direction
	/// </summary>
	/// <param name="column">determines if it is column(true) or row (false).</param>
	/// <param name="decrease">determines if it is up/left(true) or down/right (false)</param>
	private void CheckForValidIndex(bool column, bool decrease)
	{
		//copy values before evaluation
		int checkColumn = mColumnIndex;
		int checkRow = mRowIndex;


		//get a base value
		Vector2 index = new Vector2(0,0);

		//search the blacklist first
		if(mSkippedIndex.Count > 0)
		{
			// GetNextValidIndex runs once per skipped entry, each time from the result of the last
			// run, so the result depends on the list order.
			for(int i = 0; i < mSkippedIndex.Count; i++)
			{
				if(checkRow == mSkippedIndex[i].x)
				{
					if(checkColumn == mSkippedIndex[i].y)
					{
						if(column)
						{
							//skipped, col, direction, row, col
							index = GetNextValidIndex(true, column, decrease, checkRow, checkColumn);
							checkColumn = (int)index.y;
						}
						else
						{
							//skipped, col, direction, row, col
							index = GetNextValidIndex(true, column, decrease, checkRow, checkColumn);
							checkRow = (int)index.x;
						}
					}
					else 
					{
						if(column)
						{
							index = GetNextValidIndex(false, column, decrease, checkRow, checkColumn);
							checkColumn = (int)index.y;
						}
						else
						{
							index = GetNextValidIndex(false, column, decrease, checkRow, checkColumn);
							checkRow = (int)index.x;
						}
					}
				}
				else
				{
					if(column)
					{
						index = GetNextValidIndex(false, column, decrease, checkRow, checkColumn);
						checkColumn = (int)index.y;
					}
					else
					{
						index = GetNextValidIndex(false, column, decrease, checkRow, checkColumn);
						checkRow = (int)index.x;
					}
				}
			}
		}
		else //empty
		{
			if(column)
			{
				index = GetNextValidIndex(false, column, decrease, checkRow, checkColumn);
				checkColumn = (int)index.y;
			}
			else
			{
				index = GetNextValidIndex(false, column, decrease, checkRow, checkColumn);
				checkRow = (int)index.x;
			}

		}

		//check if still bad using indeces
		if(IsBadIndex(checkRow, checkColumn))
		{
			//use previous history index
			int lastIndex = mHistory.Count - 1;
			checkRow = (int)mHistory[lastIndex].x;
			checkColumn = (int)mHistory[lastIndex].y;
		}

		mColumnIndex = checkColumn;
		mRowIndex = checkRow;
	}




	/// <summary>
	/// Gets the next valid index that does not exist in the list of bad indices
	/// </summary>
	/// <returns>The next valid index.</returns>
	/// <param name="skipped">If set to <c>true</c> skipped.</param>
	/// <param name="column">If set to <c>true</c> column.</param>
	/// <param name="decrease">If set to <c>true</c> decrease.</param>
	/// <param name="iRow">I row.</param>
	/// <param name="iCol">I col.</param>
	private Vector2 GetNextValidIndex(bool skipped, bool column, bool decrease, int iRow, int iCol)
	{
		Vector2 newIndex = new Vector2(0,0);

		bool hasDesiredIndex = false;
		bool resetCount = false;
		if(column && decrease)
		{
			if(skipped && wrapHighlight && iCol <= 0)
			{
				iCol = ColumnMax(iRow);
			}
			else if(!skipped && wrapHighlight && iCol < 0)
			{
				iCol = ColumnMax(iRow);
			}

			//check for < 0 ==> bad index at 0 OR column with value == -1
			//keep checking until a better value is reached
			for(int i = iCol; i >= 0; i--)
			{
				if(hasDesiredIndex)
					break;

				if(resetCount)
				{
					i = ColumnMax(iRow); //start value is the last index
					resetCount = false;
				}

				if(!IsBadIndex(iRow, i))
				{
					newIndex = new Vector2(iRow, i);
					hasDesiredIndex = true;
					break;
				}
				else
				{
					if(i <= 0 && !wrapHighlight)
					{
						newIndex = new Vector2(iRow, iCol + 1);
						hasDesiredIndex = true;
						break;
					}

					if(i <= 0 && wrapHighlight)
					{

						resetCount = true;
						i = ColumnMax(iRow);
					}
				}
			}
		}
		else if(column && !decrease)
		{
			if(skipped && wrapHighlight && iCol >= ColumnMax(iRow))
				iCol = 0;
			else if(!skipped && wrapHighlight && iCol > ColumnMax(iRow))
				iCol = 0;
			else if(!skipped && !wrapHighlight && iCol > ColumnMax(iRow))
				iCol = ColumnMax(iRow);
			
			// Bounded by this row's count. Padded cells are skipped, so wrap jumps back to 0.
			for(int i = iCol; i < rows[iRow].columns.Count; i++)
			{
				if(hasDesiredIndex)
					break;

				if(resetCount)
				{
					i = 0;
					resetCount = false;
				}
				
				if(!IsBadIndex(iRow, i))
				{
					newIndex = new Vector2(iRow, i);
					hasDesiredIndex = true;
					break;
				}
				else
				{
					if(i >= ColumnMax(iRow) && !wrapHighlight)
					{
						newIndex = new Vector2(iRow, iCol - 1);
						hasDesiredIndex = true;
						break;
					}
					
					if(i >= ColumnMax(iRow) && wrapHighlight)
					{
						resetCount = true;
					}
				}
			}
		}
		else if(!column && decrease)
		{
			if(skipped && wrapHighlight && iRow <= 0)
			{
				iRow = RowMax();
			}
			else if(!skipped && wrapHighlight && iRow < 0)
			{
				iRow = RowMax();
			}
			
			//check for < 0 ==> bad index at 0 OR column with value == -1
			//keep checking until a better value is reached
			for(int i = iRow; i >= 0; i--)
			{
				if(hasDesiredIndex)
					break;
				
				if(resetCount)
				{				
					i = RowMax(); //start value is the last index
					resetCount = false;
				}
				
				if(!IsBadIndex(i, iCol))
				{
					newIndex = new Vector2(i, iCol);
					hasDesiredIndex = true;
					break;
				}
				else
				{
					if(i <= 0 && !wrapHighlight)
					{
						newIndex = new Vector2(iRow + 1, iCol);
						hasDesiredIndex = true;
						break;
					}
					
					if(i <= 0 && wrapHighlight)
					{
						resetCount = true;
						i = RowMax();
					}
				}
			}
		}
		else if(!column && !decrease)
		{
			if(skipped && wrapHighlight && iRow >= RowMax())
			{
				iRow = 0;
			}
			else if(!skipped && wrapHighlight && iRow > RowMax())
			{
				iRow = 0;
			}
			else if(!skipped && !wrapHighlight && iRow > RowMax())
			{
				iRow = RowMax();
			}
			
			for(int i = iRow; i < rows.Count; i++)
			{
				if(hasDesiredIndex)
					break;
				
				if(resetCount)
				{				
					i = 0;
					resetCount = false;
				}

				if(!IsBadIndex(i, iCol))
				{
					newIndex = new Vector2(i, iCol);
					hasDesiredIndex = true;
					break;
				}
				else
				{
					if(i >= RowMax() && !wrapHighlight)
					{
						newIndex = new Vector2(iRow - 1, iCol);
						hasDesiredIndex = true;
						break;
					}
					
					if(i >= RowMax() && wrapHighlight)
					{
						resetCount = true;
					}
				}
				
			}
		}

		

		return newIndex;
	}

	/// <summary>
	/// Determines whether the index passed in is in the bad index pool
	/// </summary>
	/// <returns><c>true</c> if is bad index; otherwise, <c>false</c>.</returns>
	/// <param name="row">infered row value.</param>
	/// <param name="column">infered column value.</param>
	private bool IsBadIndex(int row, int column)
	{
		Vector2 check = new Vector2(row, column);
		return IsBadIndex(check);
	}

	/// <summary>
	/// Determines whether the index passed in is in the bad index pool
	/// </summary>
	/// <returns><c>true</c> if is bad index; otherwise, <c>false</c>.</returns>
	/// <param name="index">infered vector value.</param>
	private bool IsBadIndex(Vector2 index)
	{
		bool result = false; //assume not
		for(int i = 0; i < mSkippedIndex.Count; i++)
		{
			if(index.x == mSkippedIndex[i].x)
			{
				if(index.y == mSkippedIndex[i].y)
				{
					result = true;
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// If there is a faulty index somewhere, use this function to make sure it starts at the first good index
	/// </summary>
	/// <returns>The first valid index.</returns>
	private Vector2 FindFirstValidIndex()
	{
		Vector2 nIndex = new Vector2(0, 0);
		bool captured = false;
		
		// Assumes the rows are non-null and at least one cell is not skipped, which setup checks
		// first. Otherwise it returns (0,0).
		for(int i = 0; i < rows.Count; i++) // start at 0 bc assumed proper rows
		{
			if(captured) break;
			
			for(int j = 0; j < rows[i].columns.Count; j++) //start at 0 bc assumed proper rows
			{
				//if the index is not bad, use it
				if(!IsBadIndex(i, j))
				{
					nIndex = new Vector2(i, j);
					captured = true;
					break;
				}
			}
		}
		
		return nIndex;
	}
	#endregion

	#region reset
	/// <summary>
	/// The name Reset is also the one Unity calls in the editor when the component is reset.
	/// </summary>
	public void Reset()
	{
		Reset(true);
	}

	/// <summary>
	/// Resets the indeces. If boolean passed in is false, only the column is reset
	/// </summary>
	public void Reset(bool resetBoth)
	{
		mColumnIndex = 0;
		if(resetBoth)
		{
			mRowIndex = 0;
		}
		// Removed and padded cells are passed over: the first valid column of the row, or the
		// first valid cell of the grid when the whole row is skipped.
		while(IsBadIndex(mRowIndex, mColumnIndex) && mColumnIndex < ColumnMax(mRowIndex))
		{
			mColumnIndex++;
		}
		if(IsBadIndex(mRowIndex, mColumnIndex))
		{
			Vector2 index = FindFirstValidIndex();
			mRowIndex = (int)index.x;
			mColumnIndex = (int)index.y;
		}
	}
	#endregion

	#region maximums
	/// <summary>
	/// Returns the maximum column count for a certain row. If the row index passed in is invalid, it returns the previous index count.
	/// </summary>
	/// <returns>The max.</returns>
	private int ColumnMax(int rowIndex)
	{
        // RowMax() is rows.Count - 1, so an empty rows list makes this range empty.
        if (rowIndex >= 0 && rowIndex <= RowMax()) {
            mLastColMaxRow = rowIndex;
            return rows [rowIndex].columns.Count - 1;
		}
		
		return rows[mLastColMaxRow].columns.Count - 1;
	}
	
	/// <summary>
	/// Rows the max.
	/// </summary>
	/// <returns>The max.</returns>
	private int RowMax()
	{
		return rows.Count - 1;
	}
	#endregion

	#region input getters
	private float Get_LS_X()
	{
		float value = 0f;
		switch(pInput)
		{
			case PlayerInput.All:
				value = ControlsBase.InstanceBase.LS_X();
				break;
			case PlayerInput.Player1:
				value = ControlsBase.InstanceBase.player1.LS_X();
				break;
			case PlayerInput.Player2:
				value = ControlsBase.InstanceBase.player2.LS_X();
				break;
			case PlayerInput.Player3:
				value = ControlsBase.InstanceBase.player3.LS_X();
				break;
			case PlayerInput.Player4:
				value = ControlsBase.InstanceBase.player4.LS_X();
				break;
		}

		return value;
	}
	
	private float Get_LS_Y()
	{
		float value = 0f;
		switch(pInput)
		{
			case PlayerInput.All:
				value = ControlsBase.InstanceBase.LS_Y();
				break;
			case PlayerInput.Player1:
				value = ControlsBase.InstanceBase.player1.LS_Y();
				break;
			case PlayerInput.Player2:
				value = ControlsBase.InstanceBase.player2.LS_Y();
				break;
			case PlayerInput.Player3:
				value = ControlsBase.InstanceBase.player3.LS_Y();
				break;
			case PlayerInput.Player4:
				value = ControlsBase.InstanceBase.player4.LS_Y();
				break;
		}
		
		return value;
	}
	
	private float Get_DP_X()
	{
		float value = 0f;
		switch(pInput)
		{
			case PlayerInput.All:
				value = ControlsBase.InstanceBase.DP_X();
				break;
			case PlayerInput.Player1:
				value = ControlsBase.InstanceBase.player1.DP_X();
				break;
			case PlayerInput.Player2:
				value = ControlsBase.InstanceBase.player2.DP_X();
				break;
			case PlayerInput.Player3:
				value = ControlsBase.InstanceBase.player3.DP_X();
				break;
			case PlayerInput.Player4:
				value = ControlsBase.InstanceBase.player4.DP_X();
				break;
		}
		
		return value;
	}
	
	private float Get_DP_Y()
	{
		float value = 0f;
		switch(pInput)
		{
			case PlayerInput.All:
				value = ControlsBase.InstanceBase.DP_Y();
				break;
			case PlayerInput.Player1:
				value = ControlsBase.InstanceBase.player1.DP_Y();
				break;
			case PlayerInput.Player2:
				value = ControlsBase.InstanceBase.player2.DP_Y();
				break;
			case PlayerInput.Player3:
				value = ControlsBase.InstanceBase.player3.DP_Y();
				break;
			case PlayerInput.Player4:
				value = ControlsBase.InstanceBase.player4.DP_Y();
				break;
		}
		
		return value;
	}
	#endregion
	
	#region destroy
	void OnApplicationQuit()
	{
		mHistory.Clear();
		mSkippedIndex.Clear();
	}
	#endregion
}
