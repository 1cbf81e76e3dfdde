// Stand-in for the sheets and cells of FarPoint.Web.Spread (the real product can't be had here): a sheet
// is a grid of cell texts that FpSpread keeps in view state; SpreadCellEventArgs names the cell of an event.
using System;
using System.Collections.Generic;

namespace FarPoint.Web.Spread
{
    public class SheetView
    {
        private readonly Dictionary<Tuple<int, int>, string> texts = new Dictionary<Tuple<int, int>, string>();

        public SheetView()
        {
            RowCount = 3;
            ColumnCount = 3;
        }

        public int RowCount { get; set; }

        public int ColumnCount { get; set; }

        /// <summary>The cell at row, column: sheet.Cells[r, c].Text.</summary>
        public Cells Cells { get { return new Cells(this); } }

        internal string GetText(int row, int column)
        {
            string text;
            return texts.TryGetValue(Tuple.Create(row, column), out text) ? text : string.Empty;
        }

        internal void SetText(int row, int column, string text)
        {
            texts[Tuple.Create(row, column)] = text ?? string.Empty;
        }
    }

    public class Cells
    {
        private readonly SheetView sheet;

        internal Cells(SheetView sheet)
        {
            this.sheet = sheet;
        }

        public Cell this[int row, int column] { get { return new Cell(sheet, row, column); } }
    }

    public class Cell
    {
        private readonly SheetView sheet;
        private readonly int row, column;

        internal Cell(SheetView sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        public string Text
        {
            get { return sheet.GetText(row, column); }
            set { sheet.SetText(row, column, value); }
        }
    }

    public class SpreadCellEventArgs : EventArgs
    {
        public SpreadCellEventArgs(int sheet, int row, int column)
        {
            Sheet = sheet;
            Row = row;
            Column = column;
        }

        public int Sheet { get; private set; }

        public int Row { get; private set; }

        public int Column { get; private set; }
    }
}
