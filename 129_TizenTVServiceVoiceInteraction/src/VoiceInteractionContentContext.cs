/*
 * Holds on-screen item descriptions and serialises a list of them to compact JSON. No naming
 * policy is set, so the property names are written as they stand.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace Tizen.TV.Service.VoiceInteraction
{
    class ContextItem
    {
        public int positionX { get; set; }
        public int positionY { get; set; }
        public string title { get; set; }
        public List<string> alias { get; set; }
        public bool bFocused { get; set; }
    }

    public class VoiceInteractionContentContext
    {
        private ContextItem item = new ContextItem();
        /// <summary>
        /// The alias array is copied into a new List, so later changes to the caller's array do not
        /// affect the item.
        /// </summary>
        public VoiceInteractionContentContext(int positionX, int positionY, string title, string[] alias, bool bFocused)
        {
            item.positionX = positionX;
            item.positionY = positionY;
            item.title = title;
            item.alias = new List<string>(alias);
            item.bFocused = bFocused;
        }

        internal ContextItem GetItem()
        {
            return item;
        }

        /// <summary>
        /// One context (10, 20, "A", ["b"], true) gives
        /// [{"positionX":10,"positionY":20,"title":"A","alias":["b"],"bFocused":true}]. An empty
        /// list gives [].
        /// </summary>
        public static string BuildVoiceInteractionContentContextResponse(List<VoiceInteractionContentContext> contentContexts)
        {
            JsonSerializerOptions options = new JsonSerializerOptions() { WriteIndented = false };

            List<ContextItem> contexts = new List<ContextItem>();
            foreach(VoiceInteractionContentContext contentContext in contentContexts)
            {
                contexts.Add(contentContext.item);
            }

            string contentContextJson = System.Text.Json.JsonSerializer.Serialize<List<ContextItem>>(contexts, options);
            Log.Info("VIHandler","BuildVoiceInteractionContentContextResponse : " + contentContextJson);
            return contentContextJson;
        }
    }
}
