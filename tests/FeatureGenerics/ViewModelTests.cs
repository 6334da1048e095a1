using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Xunit;

namespace Tests.FeatureGenericsTests
{
    public class ViewModelTests
    {
        [Fact]
        public void FeatureViewModelIsValidatedThenCorrectedThroughItsValidator()
        {
            var vm = new LevelViewModel();
            vm.Limit.Value = 60;
            vm.Level.Value = 80;

            vm.Validate();
            // The model rule runs after the parameter's own check, so its mark stays.
            Assert.False(vm.IsValid);
            Assert.Equal("above limit", vm.Level.StatusMessage);

            vm.Level.Value = 150;
            vm.ValidateAndCorrect();
            // Clipped to Max first, then lowered by the model's correct rule, then valid.
            Assert.Equal(60, vm.Level.Value);
            Assert.True(vm.IsValid);
        }

        [Fact]
        public void ChangingAParameterOfASubscribedModelRevalidatesItOnce()
        {
            var vm = new LevelViewModel { CorrectLevel = false };
            vm.Limit.Value = 60;
            vm.SubscribeEvents();
            var changed = new List<string>();
            vm.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // The rule's status change raises ParameterChanged inside the running validation.
            vm.Level.Value = 80;

            Assert.False(vm.Level.IsValid);
            Assert.Equal("above limit", vm.Level.StatusMessage);
            Assert.Contains("Level", changed);
        }

        [Fact]
        public void NumericParameterKeepsItsLimitsAndMaskValue()
        {
            var level = new Parameter<int>("Level") { Max = 100 };
            var fade = new Parameter<int>("Fade", canClip: false, maskValue: 255) { Max = 100, Value = 255 };

            level.Value = 120;
            Assert.False(level.IsValid);
            level.Validate();
            Assert.Equal(ParameterStatus.Invalid, level.Status);
            Assert.Equal("Level must not be above 100.", level.StatusMessage);
            level.Clip();
            Assert.Equal(100, level.Value);

            fade.Validate();
            Assert.True(fade.IsValid);
            fade.Value = 200;
            fade.Clip();
            Assert.Equal(100, fade.Value);
        }

        [Fact]
        public void TextParameterIsCutToMaxLengthAndFlaggedBelowMinLength()
        {
            var name = new Parameter<string>("Name") { Min = "2", Max = "4", Value = "abcdef" };

            name.Clip();
            Assert.Equal("abcd", name.Value);

            name.Value = "a";
            name.Validate();
            Assert.False(name.IsValid);
            Assert.Equal("Name must be at least 2 characters long.", name.StatusMessage);
        }

        [Fact]
        public void TextParameterNeverAssignedIsValidatedAndClippedToEmptyText()
        {
            var name = new Parameter<string>("Name") { Min = "2", Max = "4" };

            name.Validate();
            Assert.True(name.IsValid);
            name.Clip();
            Assert.Equal(string.Empty, name.Value);
        }

        [Fact]
        public void TextParameterHoldingTheMaskTextIsValid()
        {
            var name = new Parameter<string>("Name", maskValue: 255) { Min = "1", Max = "2", Value = "255" };

            name.Validate();
            Assert.True(name.IsValid);
        }

        [Fact]
        public void ParametersAreEqualByValueAndNotifyOnlyRealChanges()
        {
            var a = new Parameter<int>("A") { Max = 10, Value = 5 };
            var b = new Parameter<int>("A") { Max = 99, Value = 5 };
            var events = new List<ParameterChangedEventArgs>();
            a.ParameterChanged += (s, e) => events.Add(e);

            Assert.True(a.Equals(b));
            Assert.False(a.Equals(new Parameter<long>("A") { Value = 5 }));
            a.Value = 5;
            a.Value = 6;

            Assert.False(a.Equals(b));
            var change = Assert.Single(events);
            Assert.Equal(ParameterChangedEventArgs.PropertyName.Value, change.PropertyThatChanged);
            Assert.True(change.CanClip);
        }

        [Fact]
        public void CombinedStatusIsInvalidWithTheMessagesOfInvalidParameters()
        {
            var ok = new Parameter<int>("Ok") { Max = 10 };
            var low = new Parameter<int>("Low") { Max = 10, Value = 20 };
            var high = new Parameter<int>("High") { Max = 10, Value = 20 };
            var parameters = new List<Parameter> { ok, low, high };
            parameters.ForEach(p => p.Validate());
            high.StatusMessage = low.StatusMessage;
            string message = "old";

            Assert.Equal(ParameterStatus.Invalid, ViewModelUtility.GetCombinedStatus(parameters, ref message));
            Assert.Equal(low.StatusMessage + Environment.NewLine + low.StatusMessage, message);
            Assert.Equal(ParameterStatus.Invalid, ViewModelUtility.GetCombinedUniqueStatus(parameters, ref message));
            Assert.Equal(low.StatusMessage, message);
            Assert.Equal(ParameterStatus.Valid, ViewModelUtility.GetCombinedStatus(new List<Parameter> { ok }, ref message));
            Assert.Equal(string.Empty, message);
        }

        [Fact]
        public void ContainerIsInvalidWhileAChildIsInvalid()
        {
            var container = new ContainerParameter<Parameter<int>>("Channels");
            container.Parameters.Add(new Parameter<int>("One") { Max = 10, Value = 5 });
            container.Parameters.Add(new Parameter<int>("Two") { Max = 10, Value = 50 });

            container.Validate();
            Assert.False(container.IsValid);
            Assert.StartsWith("Two must not be above 10.", container.StatusMessage);

            container.Clip();
            container.Validate();
            Assert.True(container.IsValid);
        }
    }
}
