/*
 * Moves the lamp-up time and reset flag between the view model and the device. Reads fill the temp
 * model from the script's Values table in whole hours, and writes pack the model into a byte frame
 * in seconds. A completed write clears the reset flag, so each reset request is sent once.
 */
using System;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureResetModulesValuesCommand;
using Utility;
using DeviceLayerInterface;
using CommLayerInterface;
using NetworkLayout;

internal class ResetModulesValuesDataHandler : FeatureDataHandlerBase
{
    private const int SECONDS_PER_HOUR = 60 * 60;

    public ResetModulesValuesDataHandler(ResetModulesValuesCommandViewModel model) 
        : base(model, FeatureSet.ResetModulesValuesCommand)
    {
    }

    private ResetModulesValuesCommandViewModelData Model =>
        (ResetModulesValuesCommandViewModelData)base.Model;

    private ResetModulesValuesCommandViewModelData TempModel =>
        (ResetModulesValuesCommandViewModelData)base.TempModel;

    public override void ReadConfiguration()
    {
        ExecuteReadWriteFunction(
            () => ((ResetModulesValuesScript)base.Script).RequestRead(ReadNode),
            FeatureSet.ResetModulesValuesCommand.Values);
    }

    public override void WriteConfiguration()
    {
        // The handler is attached before the write is queued so the written event cannot be
        // missed, and ResetCommand detaches itself on its first call.
        FeatureDataWritten += ResetCommand;
        ExecuteReadWriteFunction(
            () => ((ResetModulesValuesScript)base.Script).RequestWrite(Write(Model), WriteNode),
            FeatureSet.ResetModulesValuesCommand.Values);   
    }

    private void ResetCommand(object sender, FeatureGenerics.Scripts.FeatureEventArgs e)
    {
        if (Model.ResetEnabled.Value)
        {
            Model.ResetEnabled.Value = false;
        }

        FeatureDataWritten -= ResetCommand;
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.ResetModulesValuesCommand.Values)
        {
            var values = Script.GetData(FeatureSet.ResetModulesValuesCommand.Values);
            // Integer division truncates, so 5400 seconds reads as 1 hour; row 0 must exist when
            // this runs.
            TempModel.SetLampUpTime.Value = (int)(values.Rows[0].Field<uint>(FeatureSet.ResetModulesValuesCommand.SetLampUpTime) / SECONDS_PER_HOUR);
            TempModel.ResetEnabled.Value = values.Rows[0].Field<bool>(FeatureSet.ResetModulesValuesCommand.ResetEnabled);
        }
    }

    private static byte[] Write(ResetModulesValuesCommandViewModelData model)
    {
        // Hours become seconds, so 2 hours gives 7200, which is 0x00001C20.
        var lampUpSecondsPerHour = (uint)(model.SetLampUpTime.Value * SECONDS_PER_HOUR);
        var arr = new byte[(int)MemoryBankController.WriteFrameIndex.Size];

        // The ResetId slot holds the enum's own numeric value as a fixed marker byte.
        arr[(int)MemoryBankController.WriteFrameIndex.ResetId] = (byte)MemoryBankController.WriteFrameIndex.ResetId;
        // Seconds are stored big-endian across four slots; for 7200, SetLampUpTime3 to
        // SetLampUpTime0 get 0x00, 0x00, 0x1C, 0x20.
        arr[(int)MemoryBankController.WriteFrameIndex.SetLampUpTime3] = (byte)((lampUpSecondsPerHour >> 24) & 0xFF);
        arr[(int)MemoryBankController.WriteFrameIndex.SetLampUpTime2] = (byte)((lampUpSecondsPerHour >> 16) & 0xFF);
        arr[(int)MemoryBankController.WriteFrameIndex.SetLampUpTime1] = (byte)((lampUpSecondsPerHour >> 8) & 0xFF);
        arr[(int)MemoryBankController.WriteFrameIndex.SetLampUpTime0] = (byte)(lampUpSecondsPerHour & 0xFF);

        // True is written as 1 and false as 0.
        arr[(int)MemoryBankController.WriteFrameIndex.Enabled] = Convert.ToByte(model.ResetEnabled.Value);

        return arr;
    }
}
