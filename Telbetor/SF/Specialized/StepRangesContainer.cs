namespace Telbetor.SF.Specialized
{
    /// <summary>
    /// One measurement range of a step, as listed and selected in the user interface.
    /// </summary>
    public class StepRangesContainer
    {
        public StepRangesContainer(string name, bool selected)
        {
            Name = name;
            Selected = selected;
        }

        public string Name { get; set; }

        public bool Selected { get; set; }
    }
}
