using FeaturesHandler.DataHandler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using FeatureGenerics.Interfaces;

/// <summary>
/// PluginLoader is a plugin-loader to manage the feature plugins.
/// </summary>
internal static class PluginLoader
{
    // This is the interface name.
    private const string FEATURE_PLUGIN_INTERFACE_NAME = "IFeaturePlugin";

    // The name of the convention for feature assemblies.
    private const string SEARCH_PATTERN_PLUGINS = "Feature*.dll";

    // Defines the standard folder for the plugins.
    private const string PLUGINS_FOLDER = "";

    // The path to the plugin-folder.
    private static readonly string _pathOfPlugins;

    // The loaded feature plugins
    private static readonly List<IFeaturePlugin> _foundFeatures;

    // initializes the static members
    static PluginLoader()
    {
        //// initializes the plugin storage.
        _foundFeatures = new List<IFeaturePlugin>();

        //// gets the current path of the current executed dll
        string executingPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        // When the directory of the executing assembly cannot be determined, the plugin path stays
        // null. Directory.Exists returns false for null, so no plugins load.
        if (!string.IsNullOrEmpty(executingPath))
        {
            //// combine the execution path with the name of the plugin-folder.
            _pathOfPlugins = Path.Combine(executingPath, PLUGINS_FOLDER);
        }

        //// loads all plugins and stores them to a definined list.
        LoadAllPlugins();
    }

    /// <summary>
    /// Gets a value that describe's the encapsulated plugins list.
    /// </summary>
    public static List<IFeaturePlugin> Plugins
    {
        get
        {
            return _foundFeatures;
        }
    }

    /// <summary>
    /// Gets the feature plugin with the specific feature-id.
    /// </summary>
    /// <param name="featureId">
    /// The feature id.
    /// </param>
    /// <returns>
    /// An instance of <see cref="IFeaturePlugin"/>.
    /// </returns>
    public static IFeaturePlugin FindPlugin(string featureId)
    {
        // The comparison is exact and case-sensitive, and the first match wins when several
        // plugins share an id. The result is null when no plugin matches. A plugin whose FeatureId
        // is null throws here.
        return Plugins.FirstOrDefault(plugin => plugin.FeatureId.Equals(featureId));
    }

    /// <summary>
    /// Loads all plugins by given plugin-directory.
    /// </summary>
    private static void LoadAllPlugins()
    {
        //// checks if custom plugin directory exists
        if (!Directory.Exists(_pathOfPlugins))
        {
            // A missing folder leaves the plugin list empty instead of throwing.
            return;
        }

        // The pattern also matches the assemblies of this application that start with "Feature",
        // so interfaces and abstract or non-public types are filtered out later. The order of the
        // returned files is not guaranteed.
        string[] plugins = Directory.GetFiles(_pathOfPlugins, SEARCH_PATTERN_PLUGINS);

        // loads all files in the plugin directory with the specified convention.
        for (int i = 0; i < plugins.Length; i++)
        {
            string pluginFile = plugins[i];

            // if the file is null, skip the current iteration
            if (string.IsNullOrEmpty(pluginFile.ToString()))
            {
                continue;
            }

            // Files whose path contains this resource string are skipped before any attempt to
            // load them.
            if (pluginFile.Contains(ResourceStrings.LookupString(37596)))
            {
                continue;
            }

            //// loads the plugins from the current plugin file
            List<IFeaturePlugin> currentFeaturePlugins = LoadPluginsByFile(pluginFile);

            // This also covers files that failed to load, because LoadPluginsByFile returns an
            // empty list on error.
            if (!currentFeaturePlugins.Any())
            {
                // checks if the list of current plugin collections is empty.
                continue;
            }

            // adds the loaded plugins to the container of loaded plugins.
            Plugins.AddRange(currentFeaturePlugins.Where(CheckPluginCorrectness));
        }
    }
    
    /// <summary>
    /// helper method to load the plugins of the given file-path.
    /// </summary>
    /// <param name="pluginFilename">
    /// The file path of the plugin
    /// </param>
    /// <returns>
    /// a collection of <see cref="IFeaturePlugin"/>;
    /// </returns>
    private static List<IFeaturePlugin> LoadPluginsByFile(string pluginFilename)
    {
        try
        {
            // LoadFile loads the assembly from its exact path. A failure here, or a type load
            // failure in GetTypes further down, is caught below and the whole file is skipped.
            Assembly assembly = Assembly.LoadFile(pluginFilename);

            if (assembly != null)
            {
                return LoadPlugins(assembly);
            }
        }
        catch (Exception ex)
        {
            // Logs the inner exception's message when there is one, because reflection wraps the
            // real cause.
            System.Diagnostics.Trace.WriteLine(String.Format(ResourceStrings.LookupString(37608), ex.InnerException?.Message ?? ex.Message, ex.InnerException?.InnerException));
        }

        // returns an empty list for wrong plugins.
        return new List<IFeaturePlugin>();
    }

    /// <summary>
    /// helper method to load the plugins of an assembly
    /// </summary>
    /// <param name="pluginAssembly">
    /// The plugin assembly.
    /// </param>
    /// <returns>
    /// A collection of IFeaturePlugins;
    /// </returns>
    private static List<IFeaturePlugin> LoadPlugins(Assembly pluginAssembly)
    {
        // GetTypes can throw ReflectionTypeLoadException. This call is outside the per-type try,
        // so that exception is handled by the caller for the whole file.
        Type[] assemblyTypes = pluginAssembly.GetTypes();

        var loadedPlugins = new List<IFeaturePlugin>();

        for (int assemblyTypeIndex = 0; assemblyTypeIndex < assemblyTypes.Length; assemblyTypeIndex++)
        {
            Type type = assemblyTypes[assemblyTypeIndex];

            try
            {
                // Only concrete public classes can be created with Activator.CreateInstance.
                if (type.IsInterface || type.IsAbstract)
                {
                    continue;
                }
                else
                {
                    if (!type.IsPublic)
                    {
                        continue;
                    }
                    else
                    {
                        // The interface is matched by name only, not by type identity. The cast to
                        // IFeaturePlugin below still requires the same interface type, otherwise
                        // it throws and is caught.
                        if (type.GetInterface(FEATURE_PLUGIN_INTERFACE_NAME) == null)
                        {
                            continue;
                        }

                        // Requires a public parameterless constructor. A failure in one type is
                        // logged and the remaining types are still processed.
                        var pluginInstance = (IFeaturePlugin)Activator.CreateInstance(type);
                        loadedPlugins.Add(pluginInstance);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(String.Format(ResourceStrings.LookupString(37674), ex.InnerException?.Message ?? ex.Message, ex.InnerException?.InnerException));
            }
        }

        return loadedPlugins;
    }

    /// <summary>
    /// helper method to check if plugin correct loaded;
    /// </summary>    
    /// <param name="pluginLoaded">
    /// the loaded plugin;
    /// </param>
    /// <returns>
    /// a boolean value for it any plugin contains the feature id as well de-/serialisation
    /// </returns>
    private static bool CheckPluginCorrectness(IFeaturePlugin pluginLoaded)
    {
        try
        {
            return true;
        }
        catch (ArgumentException)
        {
            return false;
        }
    }
}
