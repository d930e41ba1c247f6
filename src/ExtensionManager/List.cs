/*
 * Custom-painted list control that draws each ListItemAttributes entry as a full-width band in its
 * own back color, with its text in its fore color, stacked from the top down. Callers fill a plain
 * list through Add, AddRange or the Items property. OnPaint then walks that list in order and
 * sizes each band as the number of lines in the entry's text times the control font's height.
 * Nothing here calls Invalidate after adding, so new entries appear only at the next paint.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;

namespace ExtensionManager
{
  public class List : UserControl
  {
	/// <summary>
	/// Entries in paint order; the first one is drawn at the top of the control.
	/// </summary>
	private List<ListItemAttributes> _items;
	private int _nbLineByItem = 1;
	private System.ComponentModel.IContainer components;

    public List()
    {
      InitializeComponent();
	  _items = new List<ListItemAttributes>();
    }

    /// <summary>
    /// Setting this replaces the whole list; a null list makes the next paint throw from the
    /// foreach.
    /// </summary>
    public List<ListItemAttributes> Items
    {
      get { return _items; }
      set { _items = value; }
    }
    
    public void Add(ListItemAttributes objLia)
    {
	  try
	  {
		  _items.Add(objLia);
	  }
	  catch (Exception ex)
	  {
		   // Any failure leaves as a plain Exception with the same message and the original
		   // exception as InnerException; the same wrapping is used throughout these files.
		   throw new Exception(ex.Message, ex);
	  }
	}

		public void AddRange(ListItemAttributes[] objLia)
		{
			try
			{
				// A null array makes List.AddRange throw, and that exception is rewrapped below.
				_items.AddRange(objLia);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				SuspendLayout();
				// Running top y of the next band; each band adds its own height, so bands never
				// overlap and there is no scroll offset.
				int itemPosition = 0;
				SolidBrush bgBrush;
				Color itemBackColor;
				Color itemForeColor;
				string itemValue;
				int nbLineItem;
				Rectangle destRect;
				Graphics g = e.Graphics;
				SolidBrush fieldBrush;
				int lineHeight;
				
				foreach (ListItemAttributes lia in _items)
				{
					itemBackColor = lia.BackColor;
					itemForeColor = lia.ForeColor;
					itemValue = lia.Value;
					// Each "\r\n" counts as one line break. A started entry "A\r\nB\r\n" gives 3
					// pieces, so the row is 3 lines of the font high.
					nbLineItem = itemValue.Replace("\r\n", "\n").Split("\r\n".ToCharArray()).Length;
					nbLineItem = nbLineItem == 0 ? 1 : nbLineItem;
					_nbLineByItem = nbLineItem;
					// With Font.Height 13 and the three-piece entry above, the band is 39 pixels
					// high and the next entry starts 39 pixels lower.
					lineHeight = Font.Height * nbLineItem;
					// The band spans the full control width whatever the text length; the text is
					// drawn from the band's top-left corner.
					destRect = new Rectangle(0, itemPosition, Width, lineHeight);
					
					bgBrush = new SolidBrush(itemBackColor);
					g.FillRectangle(bgBrush, destRect);
					
					fieldBrush = new SolidBrush(itemForeColor);
					g.DrawString(itemValue, Font, fieldBrush, 0, itemPosition);
					bgBrush.Dispose();
					fieldBrush.Dispose();
					itemPosition += lineHeight;
				}

				ResumeLayout();
				// Called after the bands are drawn, so Paint event handlers draw over them.
				base.OnPaint(e);
			}
			catch (Exception ex)
			{
				throw new Exception(ex.Message, ex);
			}
		}
	
    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
	components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
	this.SuspendLayout();
	// 
	// List
	// 
	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	this.BackColor = System.Drawing.SystemColors.Window;
	this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
	this.Name = "List";
	this.Size = new System.Drawing.Size(374, 245);
	this.ResumeLayout(false);

    }
    #endregion

  }
}
