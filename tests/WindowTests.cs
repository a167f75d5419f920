/*
 * Checks the Win32 window helpers: that listing windows shows the player's window with its class,
 * title, bounds and visibility, and that class names come back cut to 255 characters.
 */
using TELVOZO.Win32;
using Xunit;

public class WindowTests
{
    [Fact]
    public void WindowsListsThePlayersWindow()
    {
        var play = new Play();
        var hwnd = PlayerScene.OpenPlayerWindow();
        play.scene.Input("windows");
        // The handle is printed in lower-case hex after 0x.
        Assert.Contains("0x" + hwnd.ToString("x") + "  class UnityWndClass  title \"Program\"  rect (0, 0, 1000, 600)  visible True",
            play.log.ToString());
    }

    [Fact]
    public void ClassNameIsCutTo255WhileTheTitleComesBackWhole()
    {
        // A 300-character class name is cut to 255, while the 300-character title comes back whole
        // and the window stays hidden.
        var hwnd = PlayerScene.OpenWindow(PlayerScene.ThreadId, new string('c', 300), new string('t', 300), 0, 0, 1, 1, false);
        Assert.Equal(new string('c', 255), Window.GetClassName(hwnd));
        Assert.Equal(new string('t', 300), Window.GetWindowText(hwnd));
        Assert.False(Window.IsWindowVisible(hwnd));
    }
}
