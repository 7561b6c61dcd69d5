// Stand-in for the Telerik OpenAccess metadata: the model of a context, read from the XML (.rlinq) resource
// that the model's assembly embeds. Telerik OpenAccess is served by no registry; written from this project's calls alone.
namespace Telerik.OpenAccess.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using Telerik.OpenAccess.Metadata.Relational;

    public abstract class MetadataSource
    {
        internal abstract MetadataContainer CreateModel();
    }

    public class XmlMetadataSource : MetadataSource
    {
        private readonly Assembly assembly;
        private readonly XElement root;

        private XmlMetadataSource(Assembly assembly, XElement root)
        {
            this.assembly = assembly;
            this.root = root;
        }

        // Reads the embedded resource of that name from the loaded assembly that holds it.
        public static XmlMetadataSource FromAssemblyResource(string resourceName)
        {
            Assembly assembly = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => !a.IsDynamic && a.GetManifestResourceNames().Contains(resourceName));
            if (assembly == null)
            {
                throw new ArgumentException("No loaded assembly embeds the resource " + resourceName);
            }
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                return new XmlMetadataSource(assembly, XElement.Load(stream));
            }
        }

        /// <summary>
        /// Only each class element's name and table attribute are read, so the model has no
        /// columns, keys or associations, which a real OpenAccess model carries.
        /// </summary>
        internal override MetadataContainer CreateModel()
        {
            var model = new MetadataContainer();
            foreach (XElement c in root.Elements("class"))
            {
                var table = new MetaTable { Name = (string)c.Attribute("table") };
                model.Tables.Add(table);
                Type type = assembly.GetType((string)c.Attribute("name"), true);
                model.PersistentTypes.Add(new MetaPersistentType { Type = type, Table = table });
            }
            model.Views.AddRange(root.Elements("view").Select(v => new MetaView { Name = (string)v.Attribute("name") }));
            model.StoredProcedures.AddRange(root.Elements("procedure").Select(p => new MetaStoredProcedure { Name = (string)p.Attribute("name") }));
            return model;
        }
    }

    public class MetadataContainer
    {
        public IList<MetaPersistentType> PersistentTypes { get; } = new List<MetaPersistentType>();
        public List<MetaTable> Tables { get; } = new List<MetaTable>();
        public List<MetaView> Views { get; } = new List<MetaView>();
        public List<MetaStoredProcedure> StoredProcedures { get; } = new List<MetaStoredProcedure>();
    }

    public class MetaPersistentType
    {
        public bool ShouldUpdateSchema { get; set; }
        // The .rlinq lists classes and tables only, so no members are read.
        public IList<object> Members { get; } = new List<object>();
        internal Type Type { get; set; }
        internal MetaTable Table { get; set; }
    }

    public class MetaNavigationMember
    {
        public object Association { get; set; }
    }

    public class MetaJoinTableAssociation
    {
        public bool ShouldUpdateSchema { get; set; }
    }
}

namespace Telerik.OpenAccess.Metadata.Relational
{
    public class MetaTable
    {
        public string Name { get; set; }
    }

    public class MetaView
    {
        public string Name { get; set; }
    }

    public class MetaStoredProcedure
    {
        public string Name { get; set; }
    }
}
