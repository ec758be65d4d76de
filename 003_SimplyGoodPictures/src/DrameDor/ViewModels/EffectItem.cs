namespace DrameDor.ViewModels
{
    /// <summary>
    /// One choosable effect or border of the job view model. Its command is appended to the job
    /// text as it is, so it brings its own leading newline.
    /// </summary>
    class EffectItem
    {
        public string EffectCommand { get; set; }
    }
}
