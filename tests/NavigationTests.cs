using UnityEngine;
using Xunit;
using Platform = MenuNavigation.RemoveableObjects.UnityPlatforms;

/// <summary>
/// MenuNavigation over grids built here: moving, skipping, wrapping and the setup errors.
/// </summary>
public class NavigationTests : GameTest
{
	static MenuNavigation Grid(MenuNavigation.NavDirection direction, bool wrap, int[] widths, params Vector2[] removable)
	{
		return Grid(Platform.All, direction, wrap, widths, removable);
	}

	static MenuNavigation Grid(Platform platform, MenuNavigation.NavDirection direction, bool wrap, int[] widths, params Vector2[] removable)
	{
		GameObject root = new GameObject("Grid");
		root.SetActive(false);
		MenuNavigation nav = root.AddComponent<MenuNavigation>();
		nav.direction = direction;
		nav.wrapHighlight = wrap;
		nav.buttonHighlight = new GameObject("Highlight").transform;
		for (int r = 0; r < widths.Length; r++)
		{
			MenuNavigation.NavigationRow row = new MenuNavigation.NavigationRow();
			for (int c = 0; c < widths[r]; c++)
			{
				GameObject cell = new GameObject(r + "," + c);
				cell.transform.parent = root.transform;
				cell.transform.localPosition = new Vector3(c, -r, 0);
				row.columns.Add(cell.transform);
			}
			nav.rows.Add(row);
		}
		foreach (Vector2 index in removable)
			nav.removable.Add(new MenuNavigation.RemoveableObjects { btnToRemove = index, uPlatforms = platform });
		root.SetActive(true);
		Host.Frame();
		return nav;
	}

	static void AssertAt(MenuNavigation nav, int row, int column)
	{
		Assert.Equal(row + "," + column, nav.RowIndex + "," + nav.ColumnIndex);
	}

	[Fact]
	public void ArrowsSticksAndDPadMoveTheHighlight()
	{
		TestPadProfile.Attach();
		Scenes.BuildControls("Keyboard1Profile");
		MenuNavigation nav = Grid(MenuNavigation.NavDirection.Vertical, false, new[] { 4 });
		AssertAt(nav, 0, 0);

		Press(KeyCode.DownArrow);
		AssertAt(nav, 0, 1);
		Assert.Equal(1, nav.buttonHighlight.position.x);
		Assert.Equal(-0.01f, nav.buttonHighlight.position.z);
		Press(KeyCode.S);
		AssertAt(nav, 0, 2);
		Host.Wait(0.2f);
		Press(KeyCode.T);
		AssertAt(nav, 0, 1);
		Host.Wait(0.2f);
		Press(KeyCode.UpArrow);
		Press(KeyCode.UpArrow);
		AssertAt(nav, 0, 0);
		Assert.Equal(0, nav.TableIndex);

		nav.canUse = false;
		Press(KeyCode.DownArrow);
		AssertAt(nav, 0, 0);
		Assert.False(nav.buttonHighlight.gameObject.activeSelf);

		// A held stick steps about every 0.1 s, and stops once navigation is locked.
		nav = Grid(MenuNavigation.NavDirection.Vertical, false, new[] { 10 });
		for (int frame = 0; frame < 30; frame++)
			Host.Frame(KeyCode.S);
		AssertAt(nav, 0, 5);
		nav = Grid(MenuNavigation.NavDirection.Both, false, new[] { 10 });
		for (int frame = 0; frame < 10; frame++)
			Host.Frame(KeyCode.D);
		AssertAt(nav, 0, 2);
		nav.canUse = false;
		for (int frame = 0; frame < 60; frame++)
			Host.Frame(KeyCode.D);
		AssertAt(nav, 0, 2);
	}

	[Fact]
	public void RemovableCellsAreSkippedAndEdgesHoldWithoutWrap()
	{
		MenuNavigation nav = Grid(MenuNavigation.NavDirection.Vertical, false, new[] { 4 }, new Vector2(0, 1));
		Assert.False(Shown("0,1"));

		Press(KeyCode.DownArrow);
		AssertAt(nav, 0, 2);
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		AssertAt(nav, 0, 3);
		Press(KeyCode.UpArrow);
		Press(KeyCode.UpArrow);
		AssertAt(nav, 0, 0);

		// On this Linux player an entry for Linux or for every standalone is removed; one for
		// Windows or Android stays.
		Assert.False(Grid(Platform.Standalone_Linux, MenuNavigation.NavDirection.Vertical, false, new[] { 2 }, new Vector2(0, 1)).rows[0].columns[1].gameObject.activeSelf);
		Assert.False(Grid(Platform.Standalone_All, MenuNavigation.NavDirection.Vertical, false, new[] { 2 }, new Vector2(0, 1)).rows[0].columns[1].gameObject.activeSelf);
		Assert.True(Grid(Platform.Standalone_Win, MenuNavigation.NavDirection.Vertical, false, new[] { 2 }, new Vector2(0, 1)).rows[0].columns[1].gameObject.activeSelf);
		nav = Grid(Platform.Android, MenuNavigation.NavDirection.Vertical, false, new[] { 2 }, new Vector2(0, 1));
		Assert.True(nav.rows[0].columns[1].gameObject.activeSelf);
		Press(KeyCode.DownArrow);
		AssertAt(nav, 0, 1);
	}

	[Fact]
	public void WrapHighlightWrapsPastSkippedEnds()
	{
		MenuNavigation nav = Grid(MenuNavigation.NavDirection.Vertical, true, new[] { 4 }, new Vector2(0, 3));
		Press(KeyCode.UpArrow);
		AssertAt(nav, 0, 2);
		Press(KeyCode.DownArrow);
		AssertAt(nav, 0, 0);

		nav = Grid(MenuNavigation.NavDirection.Vertical, true, new[] { 3 }, new Vector2(0, 0));
		AssertAt(nav, 0, 1);
		Press(KeyCode.UpArrow);
		AssertAt(nav, 0, 2);
		nav.Reset();
		AssertAt(nav, 0, 1);
	}

	[Fact]
	public void BothDirectionsNeverEnterPaddedCells()
	{
		MenuNavigation nav = Grid(MenuNavigation.NavDirection.Both, false, new[] { 3, 1 });
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		AssertAt(nav, 0, 2);
		Assert.Equal(2, nav.TableIndex);
		Press(KeyCode.DownArrow);
		AssertAt(nav, 0, 2);

		Press(KeyCode.LeftArrow);
		Press(KeyCode.LeftArrow);
		Press(KeyCode.DownArrow);
		AssertAt(nav, 1, 0);
		Assert.Equal(3, nav.TableIndex);
		Press(KeyCode.RightArrow);
		AssertAt(nav, 1, 0);
	}

	[Fact]
	public void TableIndexCountsRowMajor()
	{
		MenuNavigation nav = Grid(MenuNavigation.NavDirection.Both, false, new[] { 3, 3 });
		Press(KeyCode.DownArrow);
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		AssertAt(nav, 1, 2);
		Assert.Equal(5, nav.TableIndex);
	}

	[Fact]
	public void AddedRemovableObjectsAreSkippedUntilRemoved()
	{
		MenuNavigation nav = Grid(MenuNavigation.NavDirection.Vertical, false, new[] { 3 });
		GameObject middle = GameObject.Find("0,1");
		nav.AddRemovableObject(middle, new Vector2(0, 1), Platform.Android);
		Assert.True(middle.activeSelf);
		nav.RemoveRemovableObject(middle, new Vector2(0, 1));
		nav.AddRemovableObject(middle, new Vector2(0, 1), Platform.All);
		Assert.False(middle.activeSelf);
		Press(KeyCode.DownArrow);
		AssertAt(nav, 0, 2);

		nav.RemoveRemovableObject(middle, new Vector2(0, 1));
		Assert.True(middle.activeSelf);
		Assert.Empty(nav.removable);
		Press(KeyCode.UpArrow);
		AssertAt(nav, 0, 1);

		nav.AddRemovableObject(null, new Vector2(0, 1), Platform.All);
		Assert.Contains("Error: MenuNavigation: The provided GameObject is null!", Log);
	}

	[Fact]
	public void BadSetupsLogAnErrorAndDisableNavigation()
	{
		Grid(MenuNavigation.NavDirection.Vertical, false, new int[0]);
		Grid(MenuNavigation.NavDirection.Vertical, false, new[] { 2, 0 });
		Assert.Contains("Error: MenuNavigation: Row 1 has a column count of zero!", Log);
		Grid(MenuNavigation.NavDirection.Vertical, false, new[] { 2 }, new Vector2(0, 0), new Vector2(0, 1));
		Assert.Equal(3, Log.Split("Error: MenuNavigation: Everything is set to be skipped!").Length);
		Grid(MenuNavigation.NavDirection.Vertical, false, new[] { 2 }, new Vector2(1, 0));
		Assert.Contains("Error: MenuNavigation: Removable Button 0 has an invalid row index!!!", Log);
		Grid(MenuNavigation.NavDirection.Vertical, false, new[] { 2 }, new Vector2(0, 2));
		Assert.Contains("Error: MenuNavigation: Removable Button 0 has an invalid column index!!!", Log);

		GameObject root = new GameObject("Nulls");
		root.SetActive(false);
		MenuNavigation nav = root.AddComponent<MenuNavigation>();
		nav.rows.Add(new MenuNavigation.NavigationRow());
		nav.rows[0].columns.Add(null);
		root.SetActive(true);
		Host.Frame();
		Assert.Contains("Error: MenuNavigation: Row 0, Column 0 is null! Please set it.", Log);

		int logged = Log.Length;
		Press(KeyCode.DownArrow);
		Assert.Equal(logged, Log.Length);
	}
}
