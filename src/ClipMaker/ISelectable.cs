namespace ClipMaker
{
    // Represent a state of objects like as icons in 2D-editor
    public interface ISelectable
    {
        /// <summary>
        /// The property shares the name of its type, StatusSelected, which C# allows.
        /// </summary>
        StatusSelected StatusSelected { get; set; }
    }
}
