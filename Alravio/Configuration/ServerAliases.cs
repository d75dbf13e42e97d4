/*
 * Maps server names to aliases, with one registry value per server under
 * \Configuration\Alias\Server\.
 */
using System;
using System.Collections;

namespace Alravio.Configuration {
  class ServerAliases {

    private static String aliasRelPath = @"\Configuration\Alias\Server\";
    private static String aliasRoot = @"\Configuration\Alias\";

    /// <summary>
    /// Identifies if a server has an alias
    /// </summary>
    /// <param name="serverName"></param>
    /// <returns></returns>
    public static bool HasAlias(String serverName) {
      // A missing or empty value counts as no alias.
      String alias = (String) Util.Registry.GetFromRegistry(serverName, aliasRelPath);
      return ((alias != null) && (alias != ""));
    }

    /// <summary>
    /// Gets or Sets the alias list
    /// </summary>
    public static Hashtable Aliases {
      get {
        Hashtable aliases = new Hashtable();
        String[] names = Util.Registry.GetValueNames(aliasRelPath);
        foreach (String name in names) {
          String val = (String) Util.Registry.GetFromRegistry(name, aliasRelPath);
          if (val == null) val = "";
          // Keys come back lowercased, so lookups into this table must use lowercase server names.
          aliases.Add(name.ToLower(), val);
        }

        return aliases;
      }
      set {
        // The whole Server subkey is deleted first, so aliases left out of the new table disappear
        // before each entry is written back.
        Util.Registry.DeleteSubKeyTree("Server", aliasRoot);

        foreach (DictionaryEntry de in value)
          Util.Registry.StoreInRegistry((String) de.Key, de.Value, aliasRelPath);
      }
    }
  }
}
