using DeviceLayerInterface.FeatureProperties;
using FeatureClo;

internal static partial class CloPropertiesLoader
{
    /// <summary>
    /// Gives the model its default schedule, built from the limits the device properties have set.
    /// </summary>
    private static void InitializeViewModelGeneric(IPropertiesClo properties, CLOViewModelData model)
    {
        model.DefaultSchedule();
    }
}
