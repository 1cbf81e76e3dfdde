/*
 * Lists internal event kinds for the Spread MVC control as one enum, each member taking an
 * implicit integer value from its position.
 */
using System.Web.Mvc;
using System.Xml.Serialization;
using System.Dynamic;
using System.Drawing.Imaging;

namespace FarPoint.Mvc.Spread
{
    /// <summary>
    /// Values run from zero in declaration order, so inserting or reordering members changes any
    /// stored or compared number.
    /// </summary>
    internal enum SpreadBindingEvent
    {
        /// <summary>
        /// None is zero, the default value of an unassigned field of this type.
        /// </summary>
        None,
        Init,
        Load,
        ActiveRowChanged,
        ActiveSheetChanged,
        Aggregate,
        AutoFilteredColumn,
        AutoFilteringColumn,
        ButtonCommand,
        CancelCommand,
        CellClick,
        ChildViewCreated,
        ColumnHeaderClick,
        CreateButton,
        DeleteCommand,
        EditCommand,
        ErrorCommand,
        FetchGroupText,
        Grouped,
        Grouping,
        InsertCommand,
        PrintAbort,
        PrintBackground,
        PrintExternalImage,
        PrintExternalImageEnd,
        PrintPDF,
        PrintSheet,
        RowHeaderClick,
        SaveOrLoadSheetState,
        SortColumnCommand,
        TopRowChanged,
        Ungrouped,
        Unload,
        UpdateCommand,
        MenuItemClicked,
        TouchStripItemClicked,
        /// <summary>
        /// PreRender has the highest value; new members appended after it leave earlier values
        /// unchanged.
        /// </summary>
        PreRender
    }
}
