namespace MUGame
{
    /// <summary>
    /// Keys of GameUIComponent.SetProperty/GetProperty; Lua passes them as numbers, so the values
    /// are fixed.
    /// </summary>
    public enum UIProperty
    {
        X = 0,
        Y = 1,
        Visible = 2,
        Width = 3,
        Height = 4,
        Scale = 5,
        Position = 6,
        LocalPosition = 7,
        ScaleY = 8,
        Name = 9,
        Transform = 10,
        AdvanceTextEnable = 11,
        SetTextureId = 12,
        SetAutoAdapt = 13,
        ValueHandler = 14,
        ProgVal = 15,
        UpdateCaptionText = 16,
    }
}
