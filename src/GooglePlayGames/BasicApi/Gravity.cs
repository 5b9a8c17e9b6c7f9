namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Constants from Google Play games corresponding to positioning of popups.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// A vertical and a horizontal value can be OR'ed, e.g. TOP | CENTER_HORIZONTAL is 49.
        /// </summary>
        TOP = 48,

        BOTTOM = 80,

        LEFT = 3,

        RIGHT = 5,

        CENTER_HORIZONTAL = 1,
    }
}
