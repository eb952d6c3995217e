/*
 * Supplies a database stream by opening an embedded resource named by ResourceName.
 */
using GarteTo.Core.Utils;
using GarteTo.DataManager.Model.Data;
using System.IO;
using System.Reflection;

namespace GarteTo.DataManager.DataLayer.BuiltIn
{
  internal class NamedResource : DatabaseNamedStreamSource
  {
    public string ResourceName { get; set; }

    public override Stream GetStream()
    {
      // GetType() gives the runtime type, so a subclass reads from its own assembly.
      return ResourceLoader.GetEmbeddedResourceStream(GetType().GetTypeInfo().Assembly, ResourceName);
    }
  }
}
