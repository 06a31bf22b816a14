namespace ClipMaker
{
    // State of selection in 2D-editor. None status - object will be hidden
    public enum StatusSelected
    {
        /// <summary>
        /// None is 0, so a default field means hidden, per the note above.
        /// </summary>
        None,
        NotSelected,
        Selected,
        Actual,
        NotActual
    }
}
