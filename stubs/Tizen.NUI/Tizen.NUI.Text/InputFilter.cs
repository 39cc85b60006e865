// Stand-in for NUI's text input filter (Tizen.NUI.Text.InputFilter): the characters a text field
// accepts and rejects, as regular expressions.
namespace Tizen.NUI.Text
{
    public struct InputFilter
    {
        public string Accepted { get; set; }

        public string Rejected { get; set; }
    }
}
