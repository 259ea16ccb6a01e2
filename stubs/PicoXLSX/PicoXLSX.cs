// Stand-in for PicoXLSX: the members that CallJSInterface.ExportToExcel calls, with PicoXLSX's meaning (zero-based
// addresses in code, "A1" addresses in strings), writing a real .xlsx through ClosedXML: values, merges, bold,
// alignment, text colour, fill and bottom border.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace PicoXLSX
{
    public class Workbook
    {
        readonly List<Worksheet> worksheets = new List<Worksheet>();

        public Workbook(bool createWorkSheet)
        {
            if (createWorkSheet)
                worksheets.Add(CurrentWorksheet = new Worksheet("Sheet1"));
        }

        public Worksheet CurrentWorksheet { get; private set; } = null!;

        public void SaveAsStream(Stream stream)
        {
            using var workbook = new XLWorkbook();
            foreach (var sheet in worksheets)
                sheet.WriteTo(workbook.AddWorksheet(sheet.Name));
            workbook.SaveAs(stream);
        }
    }

    public class Worksheet
    {
        readonly List<string> mergedRanges = new List<string>();
        int nextColumn;

        internal Worksheet(string name) { Name = name; }

        internal string Name { get; }
        public Dictionary<string, Cell> Cells { get; } = new Dictionary<string, Cell>();

        /// <summary>Writes at the cursor, which starts at A1, and moves it one column on.</summary>
        public void AddNextCell(object value) => AddCell(value, nextColumn++, 0);

        public void AddCell(object value, int columnNumber, int rowNumber)
        {
            var cell = new Cell(new Cell.Address(columnNumber, rowNumber)) { Value = value };
            Cells[cell.CellAddress.ToString()] = cell;
        }

        /// <summary>Lays the values over the range from its start address, row by row.</summary>
        public void AddCellRange(List<object> values, Cell.Address startAddress, Cell.Address endAddress)
        {
            var addresses = Cell.Address.Range(startAddress, endAddress).ToList();
            if (addresses.Count != values.Count)
                throw new ArgumentException($"{values.Count} values for a range of {addresses.Count} cells");
            for (int i = 0; i < values.Count; i++)
                AddCell(values[i], addresses[i].Column, addresses[i].Row);
        }

        public void MergeCells(string cellRange) => mergedRanges.Add(cellRange);

        /// <summary>Sets the style of a cell or of every cell of a range ("A1" or "A1:H1"), making empty cells where none are.</summary>
        public void SetStyle(string addressExpression, Style style)
        {
            var parts = addressExpression.Split(':');
            foreach (var address in Cell.Address.Range(Cell.Address.Parse(parts[0]), Cell.Address.Parse(parts[parts.Length - 1])))
            {
                if (!Cells.TryGetValue(address.ToString(), out var cell))
                    Cells[address.ToString()] = cell = new Cell(address);
                cell.SetStyle(style);
            }
        }

        internal void WriteTo(IXLWorksheet sheet)
        {
            foreach (var cell in Cells.Values)
            {
                var target = sheet.Cell(cell.CellAddress.Row + 1, cell.CellAddress.Column + 1);
                if (cell.Value != null)
                    target.Value = XLCellValue.FromObject(cell.Value);
                cell.CellStyle?.WriteTo(target.Style);
            }
            foreach (var range in mergedRanges)
                sheet.Range(range).Merge();
        }
    }

    public class Cell
    {
        internal Cell(Address address) { CellAddress = address; }

        public object? Value { get; set; }
        internal Address CellAddress { get; }
        internal Style? CellStyle { get; private set; }

        public void SetStyle(Style style) => CellStyle = style;

        public readonly struct Address
        {
            public Address(int column, int row) { Column = column; Row = row; }
            public int Column { get; }
            public int Row { get; }

            internal static Address Parse(string address)
            {
                int i = address.TakeWhile(char.IsLetter).Count();
                int column = address.Substring(0, i).ToUpperInvariant().Aggregate(0, (n, c) => n * 26 + c - 'A' + 1) - 1;
                return new Address(column, int.Parse(address.Substring(i)) - 1);
            }

            internal static IEnumerable<Address> Range(Address start, Address end)
            {
                for (int row = start.Row; row <= end.Row; row++)
                    for (int column = start.Column; column <= end.Column; column++)
                        yield return new Address(column, row);
            }

            public override string ToString()
            {
                string letters = "";
                for (int n = Column + 1; n > 0; n = (n - 1) / 26)
                    letters = (char)('A' + (n - 1) % 26) + letters;
                return letters + (Row + 1);
            }
        }
    }

    public class Style
    {
        string? fillColor;

        public CellXf CurrentCellXf { get; } = new CellXf();
        public Font CurrentFont { get; } = new Font();
        public Border CurrentBorder { get; } = new Border();

        /// <summary>Merges the parts that the other style sets into this one.</summary>
        public Style Append(Style other)
        {
            if (other.CurrentCellXf.HorizontalAlign != CellXf.HorizontalAlignValue.None)
                CurrentCellXf.HorizontalAlign = other.CurrentCellXf.HorizontalAlign;
            CurrentFont.Bold |= other.CurrentFont.Bold;
            CurrentFont.Color = other.CurrentFont.Color ?? CurrentFont.Color;
            fillColor = other.fillColor ?? fillColor;
            if (other.CurrentBorder.BottomStyle != Border.StyleValue.None)
                CurrentBorder.BottomStyle = other.CurrentBorder.BottomStyle;
            return this;
        }

        internal void WriteTo(IXLStyle style)
        {
            style.Font.Bold = CurrentFont.Bold;
            if (CurrentFont.Color != null)
                style.Font.FontColor = XLColor.FromHtml("#" + CurrentFont.Color);
            if (fillColor != null)
                style.Fill.SetPatternType(XLFillPatternValues.Solid).Fill.SetBackgroundColor(XLColor.FromHtml("#" + fillColor));
            if (CurrentCellXf.HorizontalAlign != CellXf.HorizontalAlignValue.None)
                style.Alignment.Horizontal = CurrentCellXf.HorizontalAlign == CellXf.HorizontalAlignValue.Center ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.Left;
            if (CurrentBorder.BottomStyle == Border.StyleValue.Double)
                style.Border.BottomBorder = XLBorderStyleValues.Double;
        }

        public class CellXf
        {
            /// <summary>
            /// PicoXLSX has more horizontal alignments; this stub knows only these, and WriteTo
            /// writes any set value other than Center as Left.
            /// </summary>
            public enum HorizontalAlignValue { None, Left, Center }
            public HorizontalAlignValue HorizontalAlign { get; set; }
        }

        public class Font
        {
            public bool Bold { get; set; }
            internal string? Color { get; set; }
        }

        public class Border
        {
            /// <summary>
            /// PicoXLSX has many border styles and every side of the cell; this stub keeps only
            /// Double, and WriteTo writes only the bottom border.
            /// </summary>
            public enum StyleValue { None, Double }
            public StyleValue BottomStyle { get; set; }
        }

        public static class BasicStyles
        {
            public static Style Bold
            {
                get
                {
                    var style = new Style();
                    style.CurrentFont.Bold = true;
                    return style;
                }
            }

            public static Style ColorizedBackground(string rgb) => new Style { fillColor = rgb };

            public static Style ColorizedText(string rgb)
            {
                var style = new Style();
                style.CurrentFont.Color = rgb;
                return style;
            }
        }
    }
}
