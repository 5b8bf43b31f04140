/*
 * Turns layout values measured in units of screen width into pixel rectangles, and draws IMGUI
 * labels and buttons in them, so it must be called from OnGUI. Coordinates are offsets from the
 * screen centre, so the visible vertical range runs from minus to plus half of height divided by
 * width. A myWidgetConfig supplies the centre, size, font size, text and an anchor. GetWidgetRect
 * moves the centre relative to the top or bottom edge, and CenteredRect then converts it to
 * pixels. While SetStandBy is in effect, GuiLabel and GuiButton draw nothing until EndStandBy
 * clears the flag.
 */
using UnityEngine;

public class ScreenSizeManager
{
    private bool mStandBy;
    /// <summary>
    /// Created when the class is first used; Instance always returns this same object.
    /// </summary>
    private static ScreenSizeManager sInstance = new ScreenSizeManager();
    public myWidgetConfig CenterLabelCfg = new myWidgetConfig(0f, 0.2f, 0.8f, 0.2f, 60f, "Please wait...");
    private string mStandByMessage = string.Empty;
    

    public class myWidgetConfig
    {
        public enum myWidgetAnchor
        {
            Center,
            Top,
            Bottom
        }
        public float CenterX;
        public float CenterY;
        public float Width;
        public float Height;
        public TextAnchor ContentAnchor;
        public string Text;
        public float FontSize;
        public myWidgetAnchor Anchor;
        public myWidgetConfig(myWidgetAnchor widgetAnchor, float centerX, float centerY, float width, float height, TextAnchor contentAnchor, float fontSize, string text)
        {
            this.CenterX = centerX;
            this.CenterY = centerY;
            this.Width = width;
            this.Height = height;
            this.ContentAnchor = contentAnchor;
            this.Text = text;
            this.FontSize = fontSize;
            this.Anchor = widgetAnchor;
        }
        /// <summary>
        /// Shorthand for a widget anchored at the centre with its content aligned MiddleCenter.
        /// </summary>
        public myWidgetConfig(float centerX, float centerY, float width, float height, float fontSize, string text) : this(myWidgetAnchor.Center, centerX, centerY, width, height, TextAnchor.MiddleCenter, fontSize, text)
        {
        }
    }

    public static ScreenSizeManager Instance { get => sInstance; }

    public int ScreenY(float y)
    {
        // Y is scaled by Screen.width rather than height, so one unit is the same pixel length on
        // both axes. IMGUI y grows downward. On a 1080x1920 screen, y = 0.2 gives 960 + 216 =
        // 1176.
        return (int)(Screen.height / 2 + y * Screen.width);
    }

    public int ScreenX(float x)
    {
        return (int)(Screen.width / 2 + x * Screen.width);
    }

    public int ScreenDim(float dim)
    {
        return (int)(dim * Screen.width);
    }

    public float GetScreenHeight()
    {
        // Gives the height in width units: 1080x1920 gives about 1.778, so the top edge is about
        // -0.889 and the bottom about +0.889.
        return (float)Screen.height / Screen.width;
    }

    public float GetScreenBottom()
    {
        return this.GetScreenHeight() / 2f;
    }

    public float GetScreenTop()
    {
        return -this.GetScreenHeight() / 2f;
    }

    public Rect CenteredRect(float centerX, float centerY, float width, float height)
    {
        // Moves from the centre to the top-left corner before mapping. On a 1080-wide screen,
        // width 0.8 at centre 0 gives x = 540 - 432 = 108 pixels.
        return new Rect(this.ScreenX(centerX - width / 2f), this.ScreenY(centerY - height / 2f), this.ScreenDim(width), this.ScreenDim(height));
    }

    public Rect GetWidgetRect(myWidgetConfig cfg)
    {
        // With a Top or Bottom anchor, CenterY is an offset from that screen edge; with a Center
        // anchor it is used as given.
        float centerY = (cfg.Anchor == myWidgetConfig.myWidgetAnchor.Top) ? (this.GetScreenTop() + cfg.CenterY) : ((cfg.Anchor == myWidgetConfig.myWidgetAnchor.Bottom) ? (this.GetScreenBottom() + cfg.CenterY) : cfg.CenterY);
        return this.CenteredRect(cfg.CenterX, centerY, cfg.Width, cfg.Height);
    }

    public void GuiLabel(myWidgetConfig config)
    {
        this.GuiLabel(config, null);
    }

    public int ScreenFontSize(float fontSize)
    {
        // Font size is measured in thousandths of the screen width: 60 on a 1080-wide screen gives
        // (int)(0.06 * 1080) = 64 pixels.
        return this.ScreenDim(fontSize * 0.001f);
    }

    private void GuiLabel_internal(myWidgetConfig config, string overrideText)
    {
        // This writes to the shared GUI.skin label style, so labels drawn later without this
        // helper keep this alignment and size.
        GUI.skin.label.alignment = config.ContentAnchor;
        GUI.skin.label.fontSize = this.ScreenFontSize(config.FontSize);
        GUI.Label(this.GetWidgetRect(config), (overrideText == null) ? config.Text : overrideText);
    }

    public void GuiLabel(myWidgetConfig config, string overrideText)
    {
        if (!this.mStandBy)
        {
            this.GuiLabel_internal(config, overrideText);
        }
    }

    /// <summary>
    /// GUI.Button is true only on the frame the button is clicked; while in standby this returns
    /// false and nothing is drawn.
    /// </summary>
    public bool GuiButton(myWidgetConfig config, string overrideText)
    {
        if (!this.mStandBy)
        {
            GUI.skin.button.alignment = config.ContentAnchor;
            GUI.skin.button.fontSize = this.ScreenFontSize(config.FontSize);
            return GUI.Button(this.GetWidgetRect(config), (overrideText == null) ? config.Text : overrideText);
        }
        return false;
    }

    public bool GuiButton(myWidgetConfig config)
    {
        return this.GuiButton(config, null);
    }

    //initializer for  boolean and string
    public void SetStandBy(string message)
    {
        this.mStandBy = true;
        this.mStandByMessage = message;
    }

    public void EndStandBy()
    {
        this.mStandBy = false;
    }

    public void CallEndStandBy()
    {
        this.EndStandBy();
    }
}
