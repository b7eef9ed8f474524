/*
 * Defines metadata for a plugin and the interface an editor plugin implements. The interface lets
 * a caller hand the plugin a LOPlugInService, read its PluginInfo, list its command names, and run
 * a command by name.
 */
using System;

namespace Bradalia.Libone.Plugin
{
    public class PluginInfo : Attribute
    {
        private String name;
        private String author;
        private String version;
        private String publishDate;

        /// <summary>
        /// The constructor assigns through the properties, so the publish date ends up behind
        /// PublisDate.
        /// </summary>
        public PluginInfo(string name, String author, String version, String publishDate)
        {
            Name = name;
            Author = author;
            Version = version;
            PublisDate = publishDate;
        }
        public String Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public String Author
        {
            get
            {
                return author;
            }
            set
            {
                author = value;
            }
        }
        public String Version
        {
            get
            {
                return version;
            }
            set
            {
                version = value;
            }
        } 
        public String PublisDate
        {
            get
            {
                return publishDate;
            }
            set
            {
                publishDate = value;
            }
        }
        /// <summary>
        /// Info joins author, version and publish date with ", " and leaves out Name. For example,
        /// "Team", "1.0", "d" gives "Team, 1.0, d". A null field appends nothing, so it leaves an
        /// empty slot such as "Team, , d".
        /// </summary>
        public String Info
        {
            get
            {
                System.Text.StringBuilder info = new System.Text.StringBuilder();
                info.Append(author).Append(", ").Append(version).Append(", ").Append(publishDate);
                return info.ToString();
            }
        }
    }
    public interface ILOEditorPlugIn
    {
        void _SetPluginService(LOPlugInService pluginService);
        PluginInfo GetPluginInfo();
        String[] GetCommands();
        /// <summary>
        /// Commands are chosen by a string name, the same type as the entries GetCommands returns.
        /// </summary>
        void ExecuteCommand(String name);
    }
}
