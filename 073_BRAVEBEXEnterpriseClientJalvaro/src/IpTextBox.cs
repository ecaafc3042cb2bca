/*
 * A Windows Forms user control that takes a four-part dotted address in four three-character text
 * boxes laid out on a bordered panel, with separator labels between them and only box1 as a tab
 * stop. Per-box KeyPress handlers admit digits, period, backspace and Enter (the last box only
 * digits and backspace). They check each part against 0 to 255 with the static IsValid, move focus
 * forward on a period or a valid third digit, and move it back on backspace in an empty box.
 * KeyDown handlers move between boxes on Right and Left and apply Delete to the selection. Text
 * joins or fills the parts, and IsValid() checks all four.
 */
namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    using System;
    using System.Globalization;


    /// <summary>R14.2 SP2 - PORT IP TextBox has been added by this class.</summary>
    public class IpTextBox : System.Windows.Forms.UserControl
    {

        /// <summary>Required designer variable.</summary>
        private System.Windows.Forms.Panel panel1;

        /// <summary>Required designer variable.</summary>
        private System.Windows.Forms.TextBox box1;

        /// <summary>Required designer variable.</summary>
        private System.Windows.Forms.TextBox box2;

        /// <summary>Required designer variable.</summary>
        private System.Windows.Forms.TextBox box3;

        /// <summary>Required designer variable.</summary>
        private System.Windows.Forms.TextBox box4;

        /// <summary>Required designer variable.</summary>
        private System.Windows.Forms.Label label1;

        /// <summary>Required designer variable.</summary>
        private System.Windows.Forms.Label label2;

        /// <summary>Required designer variable.</summary>
        private System.Windows.Forms.Label label3;

        /// <summary>Required designer variable.</summary>
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>To display the Mouse Tool tip Hover.</summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">EventArgs e.</param>
        private void Box4_MouseHover(
            object sender,
            System.EventArgs e)
        {
            // Each of the four hover handlers passes the hovered box to SetToolTip, which decides
            // whether tooltips are attached at all.
            this.SetToolTip(sender);
        }

        /// <summary>To display the Mouse Tool tip Hover.</summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">EventArgs e.</param>
        private void Box3_MouseHover(
            object sender,
            System.EventArgs e)
        {
            this.SetToolTip(sender);
        }

        /// <summary>To display the Mouse Tool tip Hover.</summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">EventArgs e.</param>
        private void Box2_MouseHover(
            object sender,
            System.EventArgs e)
        {
            this.SetToolTip(sender);
        }

        /// <summary>To display the Mouse Tool tip Hover.</summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">EventArgs e.</param>
        private void Box1_MouseHover(
            object sender,
            System.EventArgs e)
        {
            this.SetToolTip(sender);
        }

        /// <summary>To display the Mouse Tool tip Hover.</summary>
        /// <param name="sender">Sender is an object.</param>
        private void SetToolTip(
            object sender)
        {
            // The sender is one of the boxes, whose parent is panel1 and whose grandparent is this
            // control, so the test reads this control's Name: tooltips are set only when the
            // hosting form has named the control IP.
            if (sender != null && ((System.Windows.Forms.Control)sender).Parent.Parent.Name ==
                "IP")
            {
                // All four boxes get the same localized text, so hovering any one box sets the tip
                // for every part; later hovers assign the same text again.
                this.toolTip1.SetToolTip(this.box1, Properties.Resources.PORTTechnologyServerIPAddress);
                this.toolTip1.SetToolTip(this.box2, Properties.Resources.PORTTechnologyServerIPAddress);
                this.toolTip1.SetToolTip(this.box3, Properties.Resources.PORTTechnologyServerIPAddress);
                this.toolTip1.SetToolTip(this.box4, Properties.Resources.PORTTechnologyServerIPAddress);
            }
        }

        /// <summary>Tool Tip Text for Mouse Hover is from localization.</summary>
        /// <returns>This Tool Tip Text.</returns>
        public string ToolTipText
        {
            get
            {
                // box1 stands for all four boxes because SetToolTip always sets them together;
                // until a hover on a control named IP has run, no tooltip text has been assigned
                // to it.
                return this.toolTip1.GetToolTip(this.box1);
            }
        }

        /// <summary>Gets or sets the Text member of an IP Text box.</summary>
        public override string Text
        {
            get
            {
                // The getter rewrites the boxes as it reads them. A part that starts with the
                // IpTextBox_Text__0 resource and has more than one character loses its first
                // character, and the nested check repeats this once. So a part loses at most two
                // leading characters, and the Length > 1 checks mean a part is never emptied.
                if (this.box1.Text.StartsWith(Properties.Resources.IpTextBox_Text__0, StringComparison.OrdinalIgnoreCase) && this.box1.Text.Length > 1)
                {
                    this.box1.Text = this.box1.Text.Remove(0, 1);
                    if (this.box1.Text.StartsWith(Properties.Resources.IpTextBox_Text__0, StringComparison.OrdinalIgnoreCase) && this.box1.Text.Length > 1)
                    {
                        this.box1.Text = this.box1.Text.Remove(0, 1);
                    }
                }

                // Same two-step strip for box2; box3 and box4 below follow the identical pattern.
                if (this.box2.Text.StartsWith(Properties.Resources.IpTextBox_Text__0, StringComparison.OrdinalIgnoreCase) && this.box2.Text.Length > 1)
                {
                    this.box2.Text = this.box2.Text.Remove(0, 1);
                    if (this.box2.Text.StartsWith(Properties.Resources.IpTextBox_Text__0, StringComparison.OrdinalIgnoreCase) && this.box2.Text.Length > 1)
                    {
                        this.box2.Text = this.box2.Text.Remove(0, 1);
                    }
                }

                if (this.box3.Text.StartsWith(Properties.Resources.IpTextBox_Text__0, StringComparison.OrdinalIgnoreCase) && this.box3.Text.Length > 1)
                {
                    this.box3.Text = this.box3.Text.Remove(0, 1);
                    if (this.box3.Text.StartsWith(Properties.Resources.IpTextBox_Text__0, StringComparison.OrdinalIgnoreCase) && this.box3.Text.Length > 1)
                    {
                        this.box3.Text = this.box3.Text.Remove(0, 1);
                    }
                }

                if (this.box4.Text.StartsWith(Properties.Resources.IpTextBox_Text__0, StringComparison.OrdinalIgnoreCase) && this.box4.Text.Length > 1)
                {
                    this.box4.Text = this.box4.Text.Remove(0, 1);
                    if (this.box4.Text.StartsWith(Properties.Resources.IpTextBox_Text__0, StringComparison.OrdinalIgnoreCase) && this.box4.Text.Length > 1)
                    {
                        this.box4.Text = this.box4.Text.Remove(0, 1);
                    }
                }

                // Parts are joined with the IpTextBox_Text__Dot resource, the same text the
                // separator labels show. Blank boxes give empty parts, so an untouched control
                // returns the three separators alone; nothing here checks the range, so callers
                // use IsValid() for that.
                return this.box1.Text + Properties.Resources.IpTextBox_Text__Dot + this.box2.Text +
                    Properties.Resources.IpTextBox_Text__Dot + this.box3.Text + Properties.Resources.IpTextBox_Text__Dot + this.box4.Text;
            }

            set
            {
                // The setter writes only into an entirely blank control and only for a non-null
                // value. Once any box holds non-whitespace text, an assignment is ignored without
                // any error, and base.Text is never set.
                if (String.IsNullOrWhiteSpace(this.box1.Text) && String.IsNullOrWhiteSpace(this.box2.Text) && String.IsNullOrWhiteSpace(this.box3.Text) &&
                    String.IsNullOrWhiteSpace(this.box4.Text) && value != null)
                {
                    // Splits on any character of the separator resource into at most four pieces,
                    // so further separators stay inside the last piece: a value with five
                    // separated numbers puts the last two, and the separator between them, into
                    // box4.
                    string[] ip = value.Split(Properties.Resources.IpTextBox_Text__Dot.ToCharArray(), 4);
                    // A value with fewer than four pieces leaves all boxes empty. Pieces are
                    // copied without digit or range checks and are not limited to three characters
                    // here, so IsValid() is the way to check the result.
                    if (ip.Length == 4)
                    {
                        this.box1.Text = ip[0];
                        this.box2.Text = ip[1];
                        this.box3.Text = ip[2];
                        this.box4.Text = ip[3];
                    }
                }
            }
        }

        /// <summary>Checks the Ip is valid or not.</summary>
        /// <returns>True if valid.</returns>
        public Boolean IsValid()
        {
            try
            {
                // Each box is parsed with the invariant culture and checked against 0 to 255 in
                // order from box1 to box4; the first part out of range returns false without
                // reading the rest.
                int currentPortProgramIdValue = int.Parse(this.box1.Text, CultureInfo.InvariantCulture);
                if (currentPortProgramIdValue < 0 || currentPortProgramIdValue > 255)
                {
                    return false;
                }

                currentPortProgramIdValue = int.Parse(box2.Text, CultureInfo.InvariantCulture);

                if (currentPortProgramIdValue < 0 || currentPortProgramIdValue > 255)
                {
                    return false;
                }

                currentPortProgramIdValue = int.Parse(this.box3.Text, CultureInfo.InvariantCulture);
                if (currentPortProgramIdValue < 0 || currentPortProgramIdValue > 255)
                {
                    return false;
                }

                currentPortProgramIdValue = int.Parse(this.box4.Text, CultureInfo.InvariantCulture);
                if (currentPortProgramIdValue < 0 || currentPortProgramIdValue > 255)
                {
                    return false;
                }

                // Reached only when all four parts parsed and fell within 0 to 255, for example
                // 192, 168, 0 and 1.
                return true;
            }
            catch (ArgumentException)
            {
                // A null text raises ArgumentNullException, which this ArgumentException clause
                // catches. An empty or non-numeric box raises FormatException, and a number beyond
                // Int32 raises OverflowException; each of them counts as invalid.
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        /// <summary>IP Text Box class instantiator.</summary>
        public IpTextBox()
        {
            // InitializeComponent must run first because it creates the boxes that the hover
            // handlers below are attached to.
            this.InitializeComponent();
            // Hover handlers are wired here in code, while the Enter, KeyDown and KeyPress
            // handlers of each box are wired inside InitializeComponent.
            this.box1.MouseHover += Box1_MouseHover;
            this.box2.MouseHover += Box2_MouseHover;
            this.box3.MouseHover += Box3_MouseHover;
            this.box4.MouseHover += Box4_MouseHover;
        }

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">Flags true if any managed resources are to be disposed.</param>
        protected override void Dispose(
            bool disposing)
        {
            // components owns toolTip1, which was created with it in InitializeComponent, so
            // disposing the container also disposes the tooltip; panel1 and its children go
            // through base.Dispose as child controls.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.box4 = new System.Windows.Forms.TextBox();
            this.box3 = new System.Windows.Forms.TextBox();
            this.box2 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.box1 = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.box4);
            this.panel1.Controls.Add(this.box3);
            this.panel1.Controls.Add(this.box2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.box1);
            this.panel1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(139, 18);
            this.panel1.TabIndex = 0;
            this.panel1.EnabledChanged += new System.EventHandler(this.panel1_EnabledChanged);
            this.label3.Location = new System.Drawing.Point(27, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(8, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = global::BRAVEBEX.Enterprise.Client.Jalvaro.Properties.Resources.IpTextBox_Text__Dot;
            this.label3.EnabledChanged += new System.EventHandler(this.label_EnabledChanged);
            this.label2.Location = new System.Drawing.Point(95, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(8, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = global::BRAVEBEX.Enterprise.Client.Jalvaro.Properties.Resources.IpTextBox_Text__Dot;
            this.label2.EnabledChanged += new System.EventHandler(this.label_EnabledChanged);
            this.box4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.box4.Location = new System.Drawing.Point(106, 0);
            this.box4.MaxLength = 3;
            this.box4.Name = "box4";
            this.box4.Size = new System.Drawing.Size(22, 14);
            this.box4.TabIndex = 4;
            this.box4.TabStop = false;
            this.box4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.box4.Enter += new System.EventHandler(this.Box_Enter);
            this.box4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Box4_KeyDown);
            this.box4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box4_KeyPress);
            this.box3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.box3.Location = new System.Drawing.Point(70, 0);
            this.box3.MaxLength = 3;
            this.box3.Name = "box3";
            this.box3.Size = new System.Drawing.Size(22, 14);
            this.box3.TabIndex = 3;
            this.box3.TabStop = false;
            this.box3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.box3.Enter += new System.EventHandler(this.Box_Enter);
            this.box3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Box3_KeyDown);
            this.box3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box3_KeyPress);
            this.box2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.box2.Location = new System.Drawing.Point(37, 0);
            this.box2.MaxLength = 3;
            this.box2.Name = "box2";
            this.box2.Size = new System.Drawing.Size(22, 14);
            this.box2.TabIndex = 2;
            this.box2.TabStop = false;
            this.box2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.box2.Enter += new System.EventHandler(this.Box_Enter);
            this.box2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Box2_KeyDown);
            this.box2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box2_KeyPress);
            this.label1.Location = new System.Drawing.Point(59, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(8, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = global::BRAVEBEX.Enterprise.Client.Jalvaro.Properties.Resources.IpTextBox_Text__Dot;
            this.label1.EnabledChanged += new System.EventHandler(this.label_EnabledChanged);
            this.box1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.box1.Location = new System.Drawing.Point(3, 0);
            this.box1.MaxLength = 3;
            this.box1.Name = "box1";
            this.box1.Size = new System.Drawing.Size(22, 14);
            this.box1.TabIndex = 1;
            this.box1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.box1.Enter += new System.EventHandler(this.Box_Enter);
            this.box1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Box1_KeyDown);
            this.box1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Box1_KeyPress);
            this.Controls.Add(this.panel1);
            this.Name = "IpTextBox";
            this.Size = new System.Drawing.Size(142, 18);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Is it a valid box input.
        /// </summary>
        /// <param name="inString">The String.</param>
        /// <returns>If valid.</returns>
        private static Boolean IsValid(
            string inString)
        {
            try
            {
                // Checks one part on its own. The key handlers call it with a box's current text,
                // or with that text plus the key being typed, before deciding whether to move
                // focus or drop the key.
                int currentPortProgramIdValue = int.Parse(inString, CultureInfo.InvariantCulture);
                // True only for 0 through 255: "255" gives true and "256" gives false.
                return (currentPortProgramIdValue >= 0 && !(currentPortProgramIdValue > 255)) ? true : false;
            }
            catch (ArgumentException)
            {
                // A null string raises ArgumentNullException, caught as ArgumentException. An
                // empty or non-numeric string raises FormatException. Each case returns false.
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }

        #region Private Methods

        /// <summary>
        /// Once key pressed / appended to box1, if period was show, lost focus, if validate text correct, focus on box2 else exit the key pressed
        /// If text is invalid return.
        /// </summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">KeyPressEventArgs e.</param>
        private void Box1_KeyPress(
         object sender,
         System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only period, digits, backspace (8) and Enter (13) pass this filter; any other
            // character is marked handled in the else branch and does not reach box1.
            if (e.KeyChar.ToString(CultureInfo.InvariantCulture) == "." || Char.IsDigit(e.KeyChar) || e.KeyChar == 8 || e.KeyChar == 13)
            {
                // A period never enters the box; it serves as a jump to box2. The jump happens
                // only when box1 holds text that is not wholly selected and parses to 0-255, and
                // an invalid part is selected for retyping instead.
                if (e.KeyChar.ToString(CultureInfo.InvariantCulture) == ".")
                {
                    if (!String.IsNullOrWhiteSpace(this.box1.Text) && this.box1.Text.Length != this.box1.SelectionLength)
                    {
                        if (IsValid(this.box1.Text))
                        {
                            this.box2.Focus();
                        }
                        else
                        {
                            this.box1.SelectAll();
                        }
                    }

                    // Handled is set for every period, including when box1 is empty or fully
                    // selected, so in those cases the period is simply dropped and focus stays.
                    e.Handled = true;
                    return;
                }

                // The check below runs only when a third character would be added to a
                // two-character part that is not wholly selected. With fewer characters, or with
                // everything selected so that the key replaces it, the key passes with only
                // MaxLength limiting it.
                if (this.box1.SelectionLength != this.box1.Text.Length && this.box1.Text.Length == 2)
                {
                    if (e.KeyChar == 8)
                    {
                        this.box1.Text = this.box1.Text.Remove(this.box1.Text.Length - 1, 1);
                        return;
                    }

                    // The part is tested as it would read after the key: "25" plus '6' gives 256,
                    // which fails, so the part is selected and the digit dropped, while "25" plus
                    // '5' gives 255 and passes.
                    if (!IsValid(this.box1.Text + e.KeyChar.ToString(CultureInfo.InvariantCulture)))
                    {
                        this.box1.SelectAll();
                        e.Handled = true;
                        return;
                    }

                    // The digit is not marked handled, and focus moves to box2 so typing continues
                    // in the next part.
                    this.box2.Focus();
                    return;
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Once key pressed / appended to box1, if period was show, lost focus, if validate text correct, focus on box2 else exit the key pressed
        /// If text is box.Text 0, focus on box1.
        /// Then cannot key in other numbers if text is invalid return.
        /// </summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">KeyPressEventArgs e.</param>
        private void Box2_KeyPress(
            object sender,
            System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString(CultureInfo.InvariantCulture) == "." || Char.IsDigit(e.KeyChar) || e.KeyChar == 8 || e.KeyChar == 13)
            {
                if (e.KeyChar.ToString(CultureInfo.InvariantCulture) == ".")
                {
                    if (!String.IsNullOrWhiteSpace(this.box2.Text) && this.box2.Text.Length != this.box2.SelectionLength)
                    {
                        if (IsValid(this.box2.Text))
                        {
                            this.box3.Focus();
                        }
                        else
                        {
                            this.box2.SelectAll();
                        }
                    }

                    e.Handled = true;
                    return;
                }

                // Unlike box1, the selection test is split from the length test, so the wholly
                // selected case gets its own else branch below.
                if (this.box2.SelectionLength != this.box2.Text.Length)
                {
                    if (this.box2.Text.Length == 2)
                    {
                        if (e.KeyChar == 8)
                        {
                            this.box2.Text = this.box2.Text.Remove(this.box2.Text.Length - 1, 1);
                            return;
                        }

                        // A third digit is tested as in box1; a valid one hands focus to box3.
                        if (!IsValid(this.box2.Text + e.KeyChar.ToString(CultureInfo.InvariantCulture)))
                        {
                            this.box2.SelectAll();
                            e.Handled = true;
                            return;
                        }

                        this.box3.Focus();
                        return;
                    }
                }
                else
                {
                    // The else branch is also reached by an empty box, where both lengths are 0.
                    // Backspace in an empty box2 moves focus back to box1, and setting
                    // SelectionStart to the text length puts the caret after box1's last character
                    // so deleting continues there.
                    if (this.box2.Text.Length == 0 && e.KeyChar == 8)
                    {
                        this.box1.Focus();
                        this.box1.SelectionStart = this.box1.Text.Length;
                        return;
                    }
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Once key pressed / appended to box1, if period was show, lost focus, if validate text correct, focus on box2 else exit the key pressed
        /// If text is box.Text 0, focus on box2.
        /// Then cannot key in other numbers if text is invalid return.
        /// </summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">KeyPressEventArgs e.</param>
        private void Box3_KeyPress(
            object sender,
            System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString(CultureInfo.InvariantCulture) == "." || Char.IsDigit(e.KeyChar) || e.KeyChar == 8 || e.KeyChar == 13)
            {
                if (e.KeyChar.ToString(CultureInfo.InvariantCulture) == ".")
                {
                    if (!String.IsNullOrWhiteSpace(this.box3.Text) && this.box3.SelectionLength != this.box3.Text.Length)
                    {
                        if (IsValid(this.box3.Text))
                        {
                            this.box4.Focus();
                        }
                        else
                        {
                            this.box3.SelectAll();
                        }
                    }

                    e.Handled = true;
                    return;
                }

                if (this.box3.SelectionLength != this.box3.Text.Length)
                {
                    if (this.box3.Text.Length == 2)
                    {
                        if (e.KeyChar == 8)
                        {
                            this.box3.Text = this.box3.Text.Remove(this.box3.Text.Length - 1, 1);
                            return;
                        }

                        if (!IsValid(this.box3.Text + e.KeyChar.ToString(CultureInfo.InvariantCulture)))
                        {
                            this.box3.SelectAll();
                            e.Handled = true;
                            return;
                        }

                        this.box4.Focus();
                        return;
                    }
                }
                else
                {
                    // Backspace in an empty box3 goes back to box2, caret after its last
                    // character, as box2 does for box1.
                    if (this.box3.Text.Length == 0 && e.KeyChar == 8)
                    {
                        this.box2.Focus();
                        this.box2.SelectionStart = this.box2.Text.Length;
                        return;
                    }
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Once key pressed / appended to box4, if the text would become invalid, the key is dropped and the text selected.
        /// If text is box.Text 0, focus on box3.
        /// Then cannot key in other numbers if text is invalid return.
        /// </summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">KeyPressEventArgs e.</param>
        private void Box4_KeyPress(
            object sender,
            System.Windows.Forms.KeyPressEventArgs e)
        {
            // The last part admits only digits and backspace; a period or Enter is dropped because
            // there is no next part to jump to.
            if (Char.IsDigit(e.KeyChar) || e.KeyChar == 8)
            {
                if (this.box4.SelectionLength != this.box4.Text.Length)
                {
                    if (this.box4.Text.Length == 2)
                    {
                        if (e.KeyChar == 8)
                        {
                            this.box4.Text = this.box4.Text.Remove(this.box4.Text.Length - 1, 1);
                            return;
                        }

                        // A third digit is checked against 255 as in the other boxes, but a valid
                        // one stays in box4 with no focus move.
                        if (!IsValid(this.box4.Text + e.KeyChar.ToString(CultureInfo.InvariantCulture)))
                        {
                            this.box4.SelectAll();
                            e.Handled = true;
                            return;
                        }
                    }
                }
                else
                {
                    // Backspace in an empty box4 returns to box3 with the caret after its last
                    // character.
                    if (this.box4.Text.Length == 0 && e.KeyChar == 8)
                    {
                        this.box3.Focus();
                        this.box3.SelectionStart = this.box3.Text.Length;
                        return;
                    }
                }
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>Selects the whole text of a box when it is entered.</summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Eventargs object.</param>
        private void Box_Enter(
            object sender,
            System.EventArgs e)
        {
            // Every box's Enter event runs this, selecting the whole part so typed digits replace
            // it. The arrow and backspace handlers call Focus and then clear or move this
            // selection straight afterwards.
            System.Windows.Forms.TextBox tempTextBox = (System.Windows.Forms.TextBox)sender;
            tempTextBox.SelectAll();
        }

        /// <summary>Defaults the label Back Ground color to window color or control, control is when disabled.</summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">EventArgs e.</param>
        private void label_EnabledChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.Label temLabel = (System.Windows.Forms.Label)sender;
            // The three separator labels share this handler: Window when enabled and Control when
            // disabled keep them the same colour as panel1 behind them.
            temLabel.BackColor = (temLabel.Enabled ? System.Drawing.SystemColors.Window : System.Drawing.SystemColors.Control);
        }

        /// <summary>Defaults the panel Back Ground color to window color or control, control is when disabled.</summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">EventArgs e.</param>
        private void panel1_EnabledChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.Panel temPanel = (System.Windows.Forms.Panel)sender;
            // panel1 starts with the Window colour from InitializeComponent and switches to
            // Control whenever its enabled state turns off, and back when it turns on.
            temPanel.BackColor = (temPanel.Enabled ? System.Drawing.SystemColors.Window : System.Drawing.SystemColors.Control);
        }

        /// <summary>Box1_Key Dwon moves the input focus, when key left or right is pressed.</summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">KeyEventargs e.</param>
        private void Box1_KeyDown(
            object sender,
            System.Windows.Forms.KeyEventArgs e)
        {
            // Arrow keys are dealt with here in KeyDown; which characters may enter box1 is
            // decided in Box1_KeyPress.
            if (e.KeyCode == System.Windows.Forms.Keys.Right || e.KeyCode == System.Windows.Forms.Keys.Left)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Right)
                {
                    // Right leaves box1 only when the box has text that is not wholly selected and
                    // that parses to 0-255. An invalid part is selected instead, and an empty or
                    // fully selected box keeps focus.
                    if (!String.IsNullOrWhiteSpace(this.box1.Text) && this.box1.Text.Length != this.box1.SelectionLength)
                    {
                        if (IsValid(this.box1.Text))
                        {
                            this.box2.Focus();
                            // Focus raises Box_Enter, which selects all of box2; clearing
                            // SelectionLength afterwards leaves the caret at position 0 of box2
                            // instead of a selection.
                            this.box2.SelectionLength = 0;
                        }
                        else
                        {
                            this.box1.SelectAll();
                        }
                    }

                    // Right is marked handled whether or not focus moved.
                    e.Handled = true;
                    return;
                }

                if (e.KeyCode == System.Windows.Forms.Keys.Left && this.box1.SelectionStart == 0)
                {
                    this.box1.Focus();
                    this.box1.SelectionStart = this.box1.Text.Length;
                    return;
                }
            }
            else
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    int selectionStart = this.box1.SelectionStart;
                    // With a selection, the removal below stands in for Delete's default action,
                    // so Handled is set. With no selection, Remove(start, 0) changes nothing and
                    // Handled stays false, so the default Delete removes the character after the
                    // caret. For example, "123" with "2" selected (start 1, length 1) becomes
                    // "13".
                    e.Handled = this.box1.SelectionLength > 0;
                    this.box1.Text = this.box1.Text.Remove(selectionStart, this.box1.SelectionLength);
                    // Assigning Text moves the caret, so the saved start puts it back where the
                    // removed selection began, position 1 in the example above.
                    this.box1.SelectionStart = selectionStart;
                    return;
                }

                // Every other key, digits included, is marked handled here in KeyDown; character
                // entry is filtered separately in Box1_KeyPress.
                e.Handled = true;
            }
        }

        /// <summary>Box2_Key Dwon moves the input focus, when key left or right is pressed.</summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">KeyEventargs e.</param>
        private void Box2_KeyDown(
            object sender,
            System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Right || e.KeyCode == System.Windows.Forms.Keys.Left)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Right)
                {
                    if (!String.IsNullOrWhiteSpace(this.box2.Text) && this.box2.Text.Length != this.box2.SelectionLength)
                    {
                        if (IsValid(this.box2.Text))
                        {
                            this.box3.Focus();

                            // Both branches clear the selection Box_Enter made when box3 got
                            // focus, leaving the caret at the start of box3 whether or not it
                            // holds text.
                            if (box3.Text.Length > 0)
                            {
                                this.box3.Focus();
                                this.box3.SelectionLength = 0;
                            }
                            else
                            {
                                this.box3.SelectionLength = 0;
                            }
                        }
                        else
                        {
                            this.box2.SelectAll();
                        }
                    }

                    e.Handled = true;
                    return;
                }

                if (e.KeyCode == System.Windows.Forms.Keys.Left && this.box2.SelectionStart == 0)
                {
                    // Left at the start of box2 returns to box1 with the caret after its last
                    // character.
                    this.box1.Focus();
                    this.box1.SelectionStart = this.box1.Text.Length;
                    return;
                }
            }
            else
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    int selectionStart = this.box2.SelectionStart;
                    e.Handled = this.box2.SelectionLength > 0;
                    this.box2.Text = this.box2.Text.Remove(selectionStart, this.box2.SelectionLength);
                    this.box2.SelectionStart = selectionStart;
                    return;
                }

                e.Handled = true;
            }
        }

        /// <summary>Box3_Key Dwon moves the input focus, when key left or right is pressed.</summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">KeyEventargs e.</param>
        private void Box3_KeyDown(
            object sender,
            System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Right || e.KeyCode == System.Windows.Forms.Keys.Left)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Right)
                {
                    if (!String.IsNullOrWhiteSpace(this.box3.Text) && this.box3.Text.Length != this.box3.SelectionLength)
                    {
                        if (IsValid(this.box3.Text))
                        {
                            this.box4.Focus();

                            // As in Box2_KeyDown, the selection Box_Enter made in box4 is cleared
                            // in both branches, leaving the caret at its start.
                            if (box4.Text.Length > 0)
                            {
                                box4.Focus();
                                box4.SelectionLength = 0;
                            }
                            else
                            {
                                box4.SelectionLength = 0;
                            }
                        }
                        else
                        {
                            this.box3.SelectAll();
                        }
                    }

                    e.Handled = true;
                    return;
                }

                if (e.KeyCode == System.Windows.Forms.Keys.Left && this.box3.SelectionStart == 0)
                {
                    // Left at the start of box3 returns to box2 with the caret after its last
                    // character.
                    this.box2.Focus();
                    this.box2.SelectionStart = this.box2.Text.Length;
                    return;
                }
            }
            else
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    int selectionStart = this.box3.SelectionStart;
                    e.Handled = this.box3.SelectionLength > 0;
                    this.box3.Text = this.box3.Text.Remove(selectionStart, this.box3.SelectionLength);
                    this.box3.SelectionStart = selectionStart;
                    return;
                }

                e.Handled = true;
            }
        }

        /// <summary>Box4_Key Dwon moves the input focus to box3, when key left is pressed at the start of the box.</summary>
        /// <param name="sender">Sender is an object.</param>
        /// <param name="e">KeyEventargs e.</param>
        private void Box4_KeyDown(
            object sender,
            System.Windows.Forms.KeyEventArgs e)
        {
            // box4 has no next part, so Right is not marked handled here. Only Left at the start
            // of the box leaves it, for box3.
            if (e.KeyCode == System.Windows.Forms.Keys.Right || e.KeyCode == System.Windows.Forms.Keys.Left)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Left && this.box4.SelectionStart == 0)
                {
                    this.box3.Focus();
                    this.box3.SelectionStart = this.box3.Text.Length;
                    return;
                }
            }
            else
            {
                // Delete is applied to the selection exactly as in Box1_KeyDown.
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    int selectionStart = this.box4.SelectionStart;
                    e.Handled = this.box4.SelectionLength > 0;
                    this.box4.Text = this.box4.Text.Remove(selectionStart, this.box4.SelectionLength);
                    this.box4.SelectionStart = selectionStart;
                    return;
                }

                // Any other key is marked handled, as in the other three boxes.
                e.Handled = true;
            }
        }

        #endregion
    }
}
