using FeatureGenerics.ViewModel;

namespace FeatureActiLume.ViewModel
{
   /// <summary>
   /// Container class for <see cref="Parameter" /> names used for ActiLume Mode.
   /// </summary>
   public static class ActiLumeModeParameters
   {
      #region Public fields

      /// <summary>
      /// HoldTimer parameter name.
      /// </summary>
      public static string HoldTimer
      {
         get
         {
            // These names are plain string constants; the properties return a new reference to the
            // same literal on every call.
            return "HoldTimer";
         }
      }

      /// <summary>
      /// ProlongTimer parameter name.
      /// </summary>
      public static string ProlongTimer
      {
         get
         {
            return "ProlongTimer";
         }
      }

      /// <summary>
      /// SmartTimer parameter name.
      /// </summary>
      public static string SmartTimer
      {
         get
         {
            return "SmartTimer";
         }
      }

      /// <summary>
      /// GraceTimer parameter name.
      /// </summary>
      public static string GraceTimer
      {
         get
         {
            return "GraceTimer";
         }
      }

      /// <summary>
      /// LightStatus parameter name.
      /// </summary>
      public static string LightStatus
      {
         get
         {
            return "LightStatus";
         }
      }

      /// <summary>
      /// ProlongTimeBackgroundLevel parameter name.
      /// </summary>
      public static string ProlongTimeBackgroundLevel
      {
         get
         {
            return "ProlongTimeBackgroundLevel";
         }
      }

      /// <summary>
      /// GraceFading parameter name.
      /// </summary>
      public static string GraceFading
      {
         get
         {
            return "GraceFading";
         }
      }

      /// <summary>
      /// RetentionTime parameter name.
      /// </summary>
      public static string RetentionTime
      {
         get
         {
            return "RetentionTime";
         }
      }

      /// <summary>
      /// GroupData parameter name.
      /// </summary>
      public static string GroupData
      {
         get
         {
            // Parameter names here are looked up by exact string, so renaming a value breaks any
            // lookup or stored data that uses the old text.
            return "GroupData";
         }
      }

      /// <summary>
      /// ModeBasedLinking parameter name.
      /// </summary>
      public static string ModeBasedLinking
      {
         get
         {
            // The linking names come as pairs: one name for the linking switch and one for its
            // value.
            return "ModeBasedLinking";
         }
      }

      /// <summary>
      /// ModeBasedLinkingValue parameter name.
      /// </summary>
      public static string ModeBasedLinkingValue
      {
         get
         {
            return "ModeBasedLinkingValue";
         }
      }

      /// <summary>
      /// GroupBasedLinking parameter name.
      /// </summary>
      public static string GroupBasedLinking
      {
         get
         {
            return "GroupBasedLinking";
         }
      }

      /// <summary>
      /// GroupBasedLinkingValue parameter name.
      /// </summary>
      public static string GroupBasedLinkingValue
      {
         get
         {
            // Keep each name unique across this class so parameters stored under these names
            // cannot collide.
            return "GroupBasedLinkingValue";
         }
      }

      /// <summary>
      /// GroupModeValue parameter name.
      /// </summary>
      public static string GroupModeValue
      {
         get
         {
            // A name here differs from the key a group-data dictionary uses, since those keys come
            // from localized resources.
            return "GroupModeValue";
         }
      }
      #endregion
   }
}
