using System.Collections.Generic;
using static Utility.FeatureSet;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;

class FeatureDataConverter : IFeatureConversion
{
    #region Constantes

    /// <summary>
    /// Curve counts per format: version 1 keeps 10 curves and version 2 keeps 30.
    /// </summary>
    private const int MAX_CURVES_V1 = 10;

    private const int MAX_CURVES_V2 = 30;

    private const int DEFAULT_VALUE_CCT_CURVE = 2700;

    private const byte DEFAULT_WARM_PERCENTAGE_VALUE = 100;

    private const byte DEFAULT_COLD_PERCENTAGE_VALUE = 0;

    #endregion Constantes


    /// <summary>
    /// Indica se a conversão entre a versão do FeatureData e a versão de destino é suportada.
    /// </summary>
    /// <param name="data">Objeto com os dados que compoem o FeatureData.</param>
    /// <param name="targetVersion">Versão para a qual deseja-se converter o featureData</param>
    /// <returns>Verdadeiro quando ambas as versões estão entre 1 e 2.</returns>
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        if (data.FeatureVersion < 1 || data.FeatureVersion > 2)
        {
            return false;
        }
        if (targetVersion < 1)
        {
            return false;
        }
        return targetVersion <= 2;
    }// ConversionPossible()

    /// <summary>
    /// Converte o FeatureData para a versão de destino.
    /// </summary>
    /// <param name="data">Objeto com os dados que compoem o FeatureData.</param>
    /// <param name="targetVersion">Versão para a qual deseja-se converter o featureData</param>
    /// <param name="warnings">Lista de mensagems de aviso que serão exibidas na tela</param>
    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        // Only a single step between versions 1 and 2 is handled; the caller is expected to check
        // ConversionPossible first.
        if (data.FeatureVersion < targetVersion)
        {
            VersionUp1(data);
            return;
        }

        if (data.FeatureVersion > targetVersion)
        {
            VersionDown1(data, targetVersion);
        }

    }// ConvertData()

    /// <summary>
    /// Realiza a conversão da curva de cor para a versão 2 do programa.
    /// </summary>
    /// <param name="data">FeatureData gerado na versão 1 do programa</param>
    static void VersionUp1(FeatureData data)
    {
        // Verifica se a versão inicial é a versão 1
        if (data.FeatureVersion == 1)
        {
            // The version is set before the rows are added, so a failure while adding leaves
            // version 2 with fewer than 30 curves.
            data.FeatureVersion = 2;
            // Inclui as novas curvas de cor
            for (int i = MAX_CURVES_V1; i < MAX_CURVES_V2; i++)
            {
                // Adds 20 rows (indexes 10 to 29), each with colour temperature 2700, warm 100 and
                // cold 0, assuming a version 1 table holds exactly 10 curves.
                data.ItemData[CctMultiChannel.CurveRecords].FeatureData.Rows.Add(new object[] { DEFAULT_VALUE_CCT_CURVE, DEFAULT_WARM_PERCENTAGE_VALUE, DEFAULT_COLD_PERCENTAGE_VALUE });
            }
        }
    }

    /// <summary>
    /// Função responsável por converter o featureData da versão 2 para a versão 1
    /// </summary>
    /// <param name="data">FeatureData referente a versão original do programa</param>
    /// <param name="targetVersion">Versão para a qual deseja-se converter o featureData</param>
    static void VersionDown1(FeatureData data, int targetVersion)
    {
        // Only a version 2 record is shrunk, and only when the target is below 2; otherwise the
        // data is left unchanged.
        if (data.FeatureVersion == 2)
        {
            if (targetVersion < 2)
            {
                data.FeatureVersion = 1;
                // Percorre a lista de curvas de cor existentes e remove as que excedem o número maximo
                for (int i = MAX_CURVES_V2 - 1; i >= MAX_CURVES_V1; i--)
                {
                    // Rows are removed from the highest index (29) down to 10, so the indexes
                    // still to be removed do not shift; the table must hold exactly 30 rows or
                    // RemoveAt throws.
                    data.ItemData[CctMultiChannel.CurveRecords].FeatureData.Rows.RemoveAt(i);
                }
            }
        }
    }
}
