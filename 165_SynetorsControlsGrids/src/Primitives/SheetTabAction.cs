/*
 * Sheet-tab commands: adding or inserting sheets, scrolling tabs, activating or selecting
 * neighbouring sheets, selecting or unselecting sheets, and deleting worksheets.
 */
namespace Synetors.Controls.Grids.Primitives
{
	internal enum SheetTabAction
	{
		AddNewSheet,
		InsertNewSheets,
		ScrollFirst,
		ScrollLast,
		ScrollPrevious,
		ScrollNext,
		ActivatePreviousOutOfView,
		ActivateNextOutOfView,
		ActivateNext,
		ActivatePrevious,
		ActivateAndSelectNext,
		ActivateAndSelectPrevious,
		SelectAllSheets,
		UnselectSheets,
		DeleteWorksheets,
	}
}
