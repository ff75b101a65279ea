/*
 * Describes a mode's menu picture: the colour and URL come from the XML, while the local file and
 * the loaded texture are filled in during post-processing. URLImageName gives the text after the
 * last slash, so a/b/c.png gives c.png, and a URL without a slash is returned whole.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Planet.Model.View.GameConfiguration
{
    public class GameConfigurationImage
    {
        [XmlElement("backgroundColor")]
        public Color32 BackgroundColor { get; set; }

        [XmlIgnore]
        public FileInfo File { get; set; }

        [XmlIgnore]
        public Texture2D Texture { get; set; }

        [XmlAttribute("url")]
        public string URL { get; set; }

        [XmlIgnore]
        public string URLImageName
        {
            get
            {
                var imageURL = URL.Split('/');
                var imageName = string.Empty;

                if (imageURL.Length > 0)
                {
                    imageName = imageURL[imageURL.Length - 1];
                }

                return imageName;
            }
        }
    }
}
