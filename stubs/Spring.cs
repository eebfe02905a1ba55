// Stand-in for Spring.NET (Spring.Core): builds the objects that the configuration file's spring/objects section defines.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Xml;
using Spring.Objects.Factory;

namespace Spring.Objects.Factory
{
    public interface IObjectFactory
    {
        object GetObject(string name);
    }
}

namespace Spring.Context
{
    public interface IApplicationContext : IObjectFactory
    {
    }
}

namespace Spring.Context.Support
{
    public class DefaultSectionHandler : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }

    public class ContextRegistry : IApplicationContext
    {
        public static IApplicationContext GetContext()
        {
            return new ContextRegistry();
        }

        public object GetObject(string name)
        {
            foreach (XmlElement definition in ((XmlElement)ConfigurationManager.GetSection("spring/objects")).GetElementsByTagName("object"))
            {
                if (definition.GetAttribute("id") != name) continue;
                // Each call builds a new instance, whereas Spring.NET by default hands out one
                // shared singleton per definition.
                object target = Activator.CreateInstance(Type.GetType(definition.GetAttribute("type"), true));
                foreach (XmlElement property in definition.GetElementsByTagName("property"))
                {
                    var info = target.GetType().GetProperty(property.GetAttribute("name"));
                    var map = new Dictionary<string, object>();
                    foreach (XmlElement entry in property.GetElementsByTagName("entry"))
                        map[entry.GetAttribute("key")] = entry.GetAttribute("value");
                    info.SetValue(target, property.HasAttribute("value") ? Convert.ChangeType(property.GetAttribute("value"), info.PropertyType) : map, null);
                }
                return target;
            }
            // Spring.NET throws NoSuchObjectDefinitionException here instead.
            throw new ArgumentException("No object named " + name);
        }
    }
}
