/*
 * Shows WPF content in ModernUI dialogs and windows and runs a fading tip banner. The dialog and
 * the extension method block until closed; the sized window does not. The tip animation keeps the
 * last border and text in static fields. Its completion handler uses them to know which border to
 * hide, and a repeat call with the same visible tip is ignored.
 */
using System;


using System.Windows;


using System.Windows.Controls;
using System.Windows.Media.Animation;
using FirstFloor.ModernUI.Windows.Controls;

namespace Capful.Code
{
    public static class CAP_UI
    {
        /// <summary>
        /// 弹出modern的dialog
        /// </summary>
        /// <param name="title">窗口标题</param>
        /// <param name="sender">内容载体</param>
        public static void ShowModernDialog(string title, object sender)
        {
            ModernDialog dialog = new ModernDialog
            {
                Title = title,                                             
                Content = sender,
                Buttons = null,
            };
            // ShowDialog is modal and returns only after the dialog closes.
            dialog.ShowDialog();
        }

        /// <summary>
        /// 弹出modern的窗口
        /// </summary>
        /// <param name="title">窗口标题</param>
        /// <param name="sender">内容载体</param>
        /// <param name="width">窗口宽度</param>
        /// <param name="height">窗口高度</param>
        /// <param name="ResizeMode">窗口是否可变大小</param>
        /// <param name="owner">父级载体（窗口位置会相对于父级位置） 传null就是自己居中生成</param>
        public static void ShowModernWindow(string title, object sender,int width, int height, ResizeMode ResizeMode ,Window owner=null)
        {
            // The startup location is always CenterScreen. An owner, when given, only ties the
            // window's minimising, closing and z-order to it.
            ModernWindow window = new ModernWindow()
            {
                Style = (Application.Current.Resources[@"EmptyWindow"] as Style),  //空白的modern窗口样式
                Title = title,
                IsTitleVisible = true,
                Content = sender,
                ResizeMode = ResizeMode,
                Width = width,
                Height = height,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = owner
            };
            // Show is modeless and returns at once.
            window.Show();

        }

        /// <summary>
        /// 扩展方法：调整窗口为Modern风格显示
        /// </summary>
        /// <param name="window"></param>
        /// <returns></returns>
        public static bool? ShowModernWindow(this Window window)
        {
            try
            {
                // A window cannot own itself, so the main window is left without an owner. Any
                // other window is parented to the main window before the modal ShowDialog, and any
                // exception gives false.
                if (Application.Current != null && Application.Current.MainWindow != window)
                {
                    window.Owner = Application.Current.MainWindow;
                }



                return window.ShowDialog();
            }
            catch { return false; }
        }

        /// <summary>
        /// 全展域tip文本生成使用，使用的控件一个typeblock一个border
        /// </summary>
        /// <param name="tip">输出文本</param>
        /// <param name="textBlock">显示文本的控件</param>
        /// <param name="border">底板控件 一般是最外面的那一个border</param>
        /// <param name="dp">透明度 一般设定为border透明度属性</param>
        /// <param name="time">显示时间 单位：秒 （默认3s）</param>
        public static void Tip_Text_Animation(string tip, TextBlock textBlock, Border border, DependencyProperty dp, int time = 3)
        {
            // Repeating the tip already on screen is skipped, so its running fade is not
            // restarted.
            if (Tip_Text == tip && border.Visibility == Visibility.Visible)
            {
                return;
            }
            border.Visibility = Visibility.Visible;
            textBlock.Text = tip;
            DoubleAnimation opacity = new DoubleAnimation();
            // From is twice the duration: with time 3 the value runs from 6 to 0 over 3 seconds,
            // falling by 2 per second. When dp is Opacity, values above 1 show as fully opaque, so
            // only the last half second is a visible fade.
            opacity.From = time * 2;
            opacity.To = 0;
            opacity.Duration = new Duration(new TimeSpan(0, 0, time));
            opacity.AutoReverse = false;
            // Each call attaches the handler to its own new animation. When that animation
            // finishes, the border stored below is hidden.
            opacity.Completed += ani_complete;
            border.BeginAnimation(dp, opacity);

            // These are shared static fields. A later call with another border replaces the border
            // that a pending Completed handler will hide.
            Tip_Border = border;
            Tip_Text = tip;
        }

        public static Border Tip_Border;
        public static string Tip_Text = "";

        private static void ani_complete(object sender, EventArgs e)
        {
            Tip_Border.Visibility = Visibility.Hidden;
        }
    }
}
