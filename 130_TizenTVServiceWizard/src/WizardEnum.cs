using Tizen.TV.Application;

namespace Tizen.TV.Service.Wizard
{
     /// <summary>
    /// Page Move opertion typed 
    /// </summary>
    public enum PageMovingDirections
    {
        /// <summary>
        /// Move to the  next page as default sequence
        /// </summary>
        Next,
        /// <summary>
        /// Move to the previous page as recorded history
        /// </summary>
        Previous,
        /// <summary>
        /// Move to the accessible page by given page name
        /// </summary>
        Jump,
        /// <summary>
        /// Move to the start page as default sequences
        /// </summary>
        Start,
        /// <summary>
        /// This Page move is occured by the expiring or cancelling Timer event, Before callback
        /// </summary>
        None
    }

    /// <summary>
    /// Background music control code
    /// </summary>
    public enum BGMControls
    {
        /// <summary>
        /// Stop the background music
        /// </summary>
        Stop,
        /// <summary>
        /// Restart the background music
        /// </summary>
        Restart
    }

    /// <summary>
    /// Instruction code for a Wizard framework UI component
    /// </summary>
    public enum ComponentControls
    {
        /// <summary>
        /// Hide the component
        /// </summary>
        Hide,
        /// <summary>
        /// Show the component
        /// </summary>
        Show,
        /// <summary>
        /// Enable the component
        /// </summary>
        Enable,
        /// <summary>
        /// Disable the component
        /// </summary>
        Disable,
        /// <summary>
        /// Set the focus on the component
        /// </summary>
        FocusSet,
        /// <summary>
        /// Set a custom text on the component
        /// </summary>
        CustomTextSet,
        /// <summary>
        /// Remove the custom text of the component
        /// </summary>
        CustomTextUnset,
        /// <summary>
        /// Set a custom color on the component
        /// </summary>
        CustomColorSet,
        /// <summary>
        /// Remove the custom color of the component
        /// </summary>
        CustomColorUnset
    }

    /// <summary>
    /// Wizard framework UI components
    /// </summary>
    public enum Components
    {
        /// <summary>
        /// Window
        /// </summary>
        Window,
        /// <summary>
        /// Exit button
        /// </summary>
        ExitButton,
        /// <summary>
        /// Previous button
        /// </summary>
        PreviousButton,
        /// <summary>
        /// Next button
        /// </summary>
        NextButton,
        /// <summary>
        /// Step indicator
        /// </summary>
        StepIndicator,
        /// <summary>
        /// Skip text
        /// </summary>
        SkipText,
        /// <summary>
        /// Dimming background
        /// </summary>
        DimmingBG,
        /// <summary>
        /// All indicators
        /// </summary>
        IndicatorAll,
        /// <summary>
        /// Background image
        /// </summary>
        BGImage,
        /// <summary>
        /// Pillarbox image
        /// </summary>
        PillarboxImage,
        /// <summary>
        /// Developer information
        /// </summary>
        DeveloperInfo
    }

    /// <summary>
    /// Developer's reference for Wizard framework component management
    /// </summary>
    public struct DeveloperInfos
    {
        /// <summary>
        /// Owner of the page
        /// </summary>
        public string Owner;
        /// <summary>
        /// Main component
        /// </summary>
        public string MainComponent;
        /// <summary>
        /// Sub component
        /// </summary>
        public string SubComponent;
    }
}
