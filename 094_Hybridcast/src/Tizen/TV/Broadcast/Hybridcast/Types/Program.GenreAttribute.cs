/*
 * Converts a program genre entry between a JSON element and a GenreAttribute with five string
 * fields. FromJson reads from an element the caller already holds. ToJson builds a fresh element
 * by writing the fields to a buffer and parsing them back.
 */
using System;
using System.IO;
using System.Text.Json;
using Tizen.TV.Broadcast.Hybridcast.Utility;

namespace Tizen.TV.Broadcast.Hybridcast.Types
{
    /// <summary>
    /// Setters are private, so instances get their values only through FromJson.
    /// </summary>
    public class GenreAttribute
    {
        public string Id { get; private set; }
        public string Name { get; private set; }
        public string GenreImgUrl { get; private set; }
        public string GenreImgType { get; private set; }
        public string GenreImgIndex { get; private set; }

        internal static bool FromJson(JsonElement inJsonElem, out GenreAttribute outGenre)
        {
            Logger.Debug($"{inJsonElem}");
            // Created before the try, so on failure the caller still receives an instance with the
            // fields read so far.
            outGenre = new GenreAttribute();
            try
            {
                // All five keys are required: a missing one, or a value that is neither a string
                // nor null, throws, is logged and gives false.
                outGenre.Id = inJsonElem.GetProperty("str_id").GetString();
                outGenre.Name = inJsonElem.GetProperty("str_name").GetString();
                outGenre.GenreImgUrl = inJsonElem.GetProperty("str_genre_img_url").GetString();
                outGenre.GenreImgType = inJsonElem.GetProperty("str_genre_img_type").GetString();
                outGenre.GenreImgIndex = inJsonElem.GetProperty("str_genre_img_index").GetString();
            }
            catch (Exception e)
            {
                string excMsg = $"Exception : {e}";
                Logger.Error(excMsg);
                return false;
            }

            return true;
        }

        /// <summary>
        /// This method always returns true. What is written to memoryStream is stored back into
        /// outJsonElem.
        /// </summary>
        internal static bool ToJson(GenreAttribute inGenre, ref JsonElement outJsonElem)
        {
            // Unlike FromJson, this method has no try block, so exceptions from the writer or the
            // parser reach the caller.
            var options = new JsonWriterOptions
            {
                Indented = true,
                SkipValidation = false
            };

            var memoryStream = new MemoryStream();
            Utf8JsonWriter writer = new Utf8JsonWriter(memoryStream, options);

            writer.WriteStartObject();
            writer.WriteString("str_id", inGenre.Id);
            writer.WriteString("str_name", inGenre.Name);
            writer.WriteString("str_genre_img_url", inGenre.GenreImgUrl);
            writer.WriteString("str_genre_img_type", inGenre.GenreImgType);
            writer.WriteString("str_genre_img_index", inGenre.GenreImgIndex);
            writer.WriteEndObject();
            writer.Flush();
            writer.Dispose();

            // The written bytes are parsed back to obtain a JsonElement holding the object.
            using (JsonDocument doc = JsonDocument.Parse(memoryStream.ToArray()))
            {
                // Clone detaches the element from doc, which is disposed when the using block
                // ends; without it, reading outJsonElem afterwards would throw.
                outJsonElem = doc.RootElement.Clone();
            }

            return true;
        }
    };
}
