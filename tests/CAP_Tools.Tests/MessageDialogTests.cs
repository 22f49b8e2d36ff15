using System.Linq;
using System.Windows.Forms;
using Xunit;

// Tests set process-wide state (environment variables, Console.Out, the default proxy), so they run
// one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MessageDialogTests
{
    /// <summary>
    /// Opens the dialog, clicks the button with the given text once it is shown, and returns the
    /// result it closed with.
    /// </summary>
    private static DialogResult ShowAndClick(MessageDialog dialog, string buttonText)
    {
        dialog.Shown += (sender, e) => dialog.Controls.OfType<Button>().Single(b => b.Text == buttonText).PerformClick();
        return dialog.ShowDialog();
    }

    [Fact]
    public void OkDialogShowsIconAndClosesWithOk()
    {
        using (MessageDialog dialog = new MessageDialog("消息", "标题", "Blank.png", MessageBoxButtons.OK))
        {
            PictureBox icon = dialog.Controls.OfType<PictureBox>().Single();
            Assert.Equal(48, icon.Image.Width);
            Assert.Equal(new[] { "OK" }, dialog.Controls.OfType<Button>().Select(b => b.Text));
            Assert.Equal(DialogResult.OK, ShowAndClick(dialog, "OK"));
        }
    }

    [Fact]
    public void YesNoDialogClosesWithTheClickedAnswer()
    {
        using (MessageDialog dialog = new MessageDialog("消息", "标题", "Blank.png", MessageBoxButtons.YesNo))
        {
            Assert.Equal(DialogResult.No, ShowAndClick(dialog, "No"));
        }

        using (MessageDialog dialog = new MessageDialog("消息", "标题", "Blank.png", MessageBoxButtons.YesNo))
        {
            Assert.Equal(DialogResult.Yes, ShowAndClick(dialog, "Yes"));
        }
    }
}
