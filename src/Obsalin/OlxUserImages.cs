/*
 * Holds one image's identifiers, height and url as plain settable properties.
 */
using System;

namespace Obsalin
{
    public class OlxUserImages
    {
        public String external_id { get; set; }
        public int height { get; set; }
        public long id { get; set; }
        public String url { get; set; }
    }
}
