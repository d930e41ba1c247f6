/*
 * Describes one list entry: its text and its colors, fixed at construction with no setters. A
 * constructor that is given no colors leaves black text on a white band.
 */
using System.Drawing;

namespace ExtensionManager
{
	public class ListItemAttributes
	{
		private Color _foreCol = Color.Black;
		private Color _backCol = Color.White;
		/// <summary>
		/// May be null; List's OnPaint calls Replace on it, so a null value makes painting throw.
		/// </summary>
		private string _strValue;

		public ListItemAttributes(string strValue)
		{
			_strValue = strValue;
		}
		public ListItemAttributes(string strValue, Color foreCol)
		{
			_strValue = strValue;
			_foreCol = foreCol;
		}
		public ListItemAttributes(string strValue, Color foreCol, Color backCol)
		{
			_strValue = strValue;
			_foreCol = foreCol;
			_backCol = backCol;
		}

		public Color ForeColor
		{
			get { return _foreCol; }
		}
		public Color BackColor
		{
			get { return _backCol; }
		}
		public string Value
		{
			get { return _strValue; }
		}
	}
}
