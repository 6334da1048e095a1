/*
 * Prepares a factory link view model from device properties and the cloud database. It checks the
 * model type, loads and sorts the known luminaire pairs, and flags missing or stale data. It then
 * preselects the first pair before validating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseHandler.EcoFactoryLink;
using DeviceLayerInterface;
using FeatureEcoFactoryLink;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

internal static class ViewModelInitializer
{
    private const int OUTDATED_DAYS = 7;

    internal static void Initialize(IDeviceProperties properties, FeatureViewModel model)
    {
        if (model == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (!(model is FactoryLinkViewModel viewModel))
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }

        Initialize(properties, (FactoryLinkViewModelData)viewModel);
    }

    private static void Initialize(IDeviceProperties properties, FactoryLinkViewModelData model)
    {
        if (properties == null)
        {
            // Without device properties the model is left untouched, including DataFailure.
            return;
        }

        List<LuminaireType> dbLuminaires = null;
        ICloudDatabaseHandler cloudDbHandler = model.CloudDbHandler;
        if (cloudDbHandler != null)
        {
            dbLuminaires = model.CloudDbHandler.GetLuminaireTypes();

            foreach (var luminaire in dbLuminaires)
            {
                model.Luminaires.Add(new Tuple<string, string>(luminaire.IdLuminaire12Nc, luminaire.LuminaireVersion));
            }

            // Orders ordinally by name, then by version, so ("A","10") sorts before ("A","2").
            model.Luminaires.Sort((x, y) =>
            {
                int result = string.Compare(x.Item1, y.Item1, StringComparison.Ordinal);
                return result != 0 ? result : string.Compare(x.Item2, y.Item2, StringComparison.Ordinal);
            });
        }

        // Evaluated left to right, so Max never runs on an empty list. A newest CreateDate eight
        // days old gives 8 >= 7 and sets the failure flag, as does having no database handler.
        model.DataFailure = dbLuminaires == null ||
                            !dbLuminaires.Any() ||
                            (DateTime.Now - dbLuminaires.Max(l => l.CreateDate)).TotalDays >= OUTDATED_DAYS;

        if (model.Luminaires.Any())
        {
            // Uses the first pair after sorting as the default selection.
            model.Luminaire.Value = model.Luminaires.First().Item1;
            model.LuminaireVersion.Value = model.Luminaires.First().Item2;
        }

        model.Validate();
    }
}
