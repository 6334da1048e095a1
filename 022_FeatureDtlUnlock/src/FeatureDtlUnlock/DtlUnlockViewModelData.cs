/*
 * Models a feature with two byte parameters, an unlock command and a lock status, each limited to
 * 0..1, plus an availability flag. Both constructors build the parameter dictionary before reading
 * the typed properties, because those properties cast entries looked up from it. Clone goes
 * through the private copy constructor, while Copy overwrites an existing instance and then raises
 * a change notification. The device comparison first pulls selected values from the other model
 * into this one, then defers to the base parameter comparison. Validation and correction are
 * handed to DtlUnlockValidator through delegates.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using FeatureGenerics;
using static FeatureGenerics.Validator.ViewModelValidator;
using static Utility.FeatureSet;
using Utility;

namespace FeatureDtlUnlock
{
    public class DtlUnlockViewModelData : FeatureViewModel
    {
        //コマンドの有効・無効を設定する値を定義
        const int UNLOCK_COMMAND_DISABLED = 0;

        const int UNLOCK_COMMAND_ENABLED = 1;

        const int LOCK_STATUS_UNLOCKED = 0;

        const int LOCK_STATUS_LOCKED = 1;
        #region　制御ロック状態表示指令機能コンストラクタ
        /// <summary>
        /// DtlUnlockViewModelDataクラスのコンストラクタ
        /// </summary>
        public DtlUnlockViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary has to exist first, because InitializeValue indexes Parameters by key
            // to set ranges and defaults.
            InitializeParameterDictionary();
            InitializeValue();

            this.ValidateModelDelegate = new ValidateModel(DtlUnlockValidator.ValidateViewModel);
            this.CorrectModelDelegate = new CorrectModel(DtlUnlockValidator.ValidateDtlUnlockModel);
        }

        /// <summary>
        /// The copy constructor is used by Clone. It builds its own parameter dictionary before the
        /// three assignments, since UnlockCommandValue and LockStatusValue read their entries from
        /// it.
        /// </summary>
        private DtlUnlockViewModelData(DtlUnlockViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.ValidateModelDelegate = new ValidateModel(DtlUnlockValidator.ValidateViewModel);
            this.CorrectModelDelegate = new CorrectModel(DtlUnlockValidator.ValidateDtlUnlockModel);

            InitializeParameterDictionary();

            this.IsUnlockStatusAvailable = model.IsUnlockStatusAvailable;
            this.UnlockCommandValue.Value = model.UnlockCommandValue.Value;
            this.LockStatusValue.Value = model.LockStatusValue.Value;

            base.Copy(model);
        }
        #endregion

        #region プロパティ
        public Parameter<byte> UnlockCommandValue { get { return (Parameter<byte>)this.Parameters[FeatureSet.DtlUnlock.UnlockCommand]; } }
        public Parameter<byte> LockStatusValue { get { return (Parameter<byte>)this.Parameters[FeatureSet.DtlUnlock.LockStatus]; } }
        public bool IsUnlockStatusAvailable { get; set; }
        #endregion

        #region メソッド
        public override object Clone()
        {
            return new DtlUnlockViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            DtlUnlockViewModelData ascModel = model as DtlUnlockViewModelData;
            // Any model that is not a DtlUnlockViewModelData, null included, is rejected with an
            // ArgumentException before anything is changed.
            if (ascModel == null) throw new ArgumentException(FeatureSet.DtlUnlock.FeatureId + " のコピー対象が不正です。");

            base.Copy(model);

            this.IsUnlockStatusAvailable = ascModel.IsUnlockStatusAvailable;
            this.UnlockCommandValue.Value = ascModel.UnlockCommandValue.Value;
            this.LockStatusValue.Value = ascModel.LockStatusValue.Value;

            // Listeners are notified only after all three values have been copied.
            base.InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            DtlUnlockViewModelData op = other as DtlUnlockViewModelData;
            if (op == null) return false;

            #region //機能IDごとにカスタマイズする場合は、以下を記述する
            // When configuration is compared, this model adopts a device status of 0 (unlocked)
            // only while it holds 1 (locked); device 1 against local 0 is left as is, so that
            // difference can still fail the comparison. A differing unlock command is always taken
            // from the device. These writes change this instance itself, not a copy.
            if (compareConfiguration == true)
            {
                if (op.LockStatusValue.Value == (byte)LOCK_STATUS_UNLOCKED && this.LockStatusValue.Value == (byte)LOCK_STATUS_LOCKED)
                {
                    this.LockStatusValue.Value = op.LockStatusValue.Value;
                }
                if (op.UnlockCommandValue.Value != this.UnlockCommandValue.Value)
                {
                    this.UnlockCommandValue.Value = op.UnlockCommandValue.Value;
                }
            }
            #endregion

            // When compareConfiguration is false, no values are adjusted and the base comparison
            // sees the local values unchanged.
            return base.EqualsWithParams(other, compareEnable, compareConfiguration);
        }


        /// <summary>
        /// Both entries are byte parameters built with the same flag and numeric arguments, keyed
        /// by the FeatureSet.DtlUnlock names that the properties look up.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            this.Parameters = new Dictionary<string, Parameter>() {
                { FeatureSet.DtlUnlock.UnlockCommand, new Parameter<byte>(FeatureSet.DtlUnlock.UnlockCommand, Strings.UnlockCommandText, true, 5, false) },
                { FeatureSet.DtlUnlock.LockStatus, new Parameter<byte>(FeatureSet.DtlUnlock.LockStatus, Strings.LockStatusText, true, 5, false) }
            };
        }
        #endregion

        /// <summary>
        /// 機能内のパラメータ初期値設定処理
        /// </summary>
        private void InitializeValue()
        {
            // Both ranges are 0..1. The command starts at 0 (disabled) and the status at 1
            // (locked).
            this._enabled = true;

            //機能IDごとにカスタマイズする場合は、以下を記述する
            ((Parameter<byte>)this.Parameters[FeatureSet.DtlUnlock.UnlockCommand]).Min = (byte)UNLOCK_COMMAND_DISABLED;
            ((Parameter<byte>)this.Parameters[FeatureSet.DtlUnlock.UnlockCommand]).Max = (byte)UNLOCK_COMMAND_ENABLED;
            ((Parameter<byte>)this.Parameters[FeatureSet.DtlUnlock.UnlockCommand]).Value = (byte)UNLOCK_COMMAND_DISABLED;

            ((Parameter<byte>)this.Parameters[FeatureSet.DtlUnlock.LockStatus]).Min = (byte)LOCK_STATUS_UNLOCKED;
            ((Parameter<byte>)this.Parameters[FeatureSet.DtlUnlock.LockStatus]).Max = (byte)LOCK_STATUS_LOCKED;
            ((Parameter<byte>)this.Parameters[FeatureSet.DtlUnlock.LockStatus]).Value = (byte)LOCK_STATUS_LOCKED;
        }
    }
}
