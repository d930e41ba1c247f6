using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Resources;

namespace ExtensionManager
{
  public partial class frmExtensionManager : Form
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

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
      ComponentResourceManager resources = new ComponentResourceManager(typeof(frmExtensionManager));
      this.list1 = new List();
      this.list2 = new List();
      this.SuspendLayout();
      this.list1.BackColor = System.Drawing.SystemColors.Window;
      this.list1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.list1.Location = new System.Drawing.Point(0, 0);
      this.list1.Name = "list1";
      this.list1.Size = new System.Drawing.Size(150, 150);
      this.list1.TabIndex = 0;
      // 
      // list2
      // 
      this.list2.BackColor = System.Drawing.SystemColors.Window;
      this.list2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.list2.Location = new System.Drawing.Point(0, 0);
      this.list2.Name = "list2";
      this.list2.Size = new System.Drawing.Size(374, 245);
      this.list2.TabIndex = 0;
      // 
      // frmExtensionManager
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
      this.ClientSize = new System.Drawing.Size(562, 428);
      this.Name = "frmExtensionManager";
      this.Text = "Extension manager";
      this.ResumeLayout(false);
    }

    #endregion

  }
}
