/*
 * Builds a fixed-size, top-most dialog with an icon from the embedded resources, a message label,
 * and OK or Yes/No buttons that close it with their DialogResult. The shorter constructors chain
 * down, supplying OK and a default icon name from the string table.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

internal sealed partial class MessageDialog : Form
{
    public MessageDialog(string text, string caption)
        : this(text, caption, MessageBoxButtons.OK)
    {
    }

    public MessageDialog(string text, string caption, MessageBoxButtons buttons)
        : this(text, caption, TextTable.DecodeString(1095353583), buttons)
    {
    }

    public MessageDialog(string text, string caption, string icon, MessageBoxButtons buttons)
    {
        Label messageLabel = new Label();
        PictureBox iconBox = new PictureBox();
        this.SuspendLayout();
        // The icon name is appended to the resource prefix, so it must include the file extension.
        iconBox.Image = LoadImage(icon);
        iconBox.Location = new Point(8, 8);
        iconBox.Size = new Size(48, 48);
        iconBox.TabStop = false;
        messageLabel.Location = new Point(64, 24);
        messageLabel.Size = new Size(310, 114);
        messageLabel.Text = text;
        // Only OK and YesNo add buttons; any other MessageBoxButtons value leaves the dialog with
        // no button.
        switch (buttons)
        {
            case MessageBoxButtons.OK:
                AddOkButton();
                break;
            case MessageBoxButtons.YesNo:
                AddYesNoButtons();
                break;
        }

        AutoScaleBaseSize = new Size(5, 13);
        ClientSize = new Size(388, 197);
        this.Controls.AddRange(new Control[] { messageLabel, iconBox });
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        this.Text = caption;
        StartPosition = FormStartPosition.CenterScreen;
        TopMost = true;
        this.ResumeLayout(false);
    }

    /// <summary>
    /// The image of that name among the library's embedded resources, such as "Blank.png".
    /// </summary>
    private static Image LoadImage(string name)
    {
        return Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream("CAP_Tools.Resources." + name));
    }

    private void AddOkButton()
    {
        // Left 156 with width 75 centres the button: its middle, at 193.5, sits at half the
        // 388-pixel client width.
        AddButton("OK", DialogResult.OK, 156);
    }

    private void AddYesNoButtons()
    {
        // Yes spans 116 to 191 and No spans 196 to 271, a 5-pixel gap centred on 193.5, the same
        // centre as the OK button.
        AddButton("Yes", DialogResult.Yes, 116);
        AddButton("No", DialogResult.No, 196);
    }

    /// <summary>
    /// A button along the bottom edge that closes the dialog with its result.
    /// </summary>
    private void AddButton(string text, DialogResult result, int left)
    {
        Button button = new Button();
        button.Text = text;
        button.DialogResult = result;
        // All buttons share y 160, below the label's bottom edge at 24 + 114 = 138 and inside the
        // 197-pixel client height.
        button.Location = new Point(left, 160);
        button.Size = new Size(75, 23);
        this.Controls.Add(button);
    }
}
