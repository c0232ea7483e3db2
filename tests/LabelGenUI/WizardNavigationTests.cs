/*
 * Drives MainViewModel's step navigation without WPF. Three Step view models are wrapped in view
 * classes and added to one Prism Region, which a one-region manager hands to the wizard. Each Step
 * counts how often it is navigated to and can refuse to be left through MayLeave, so the tests
 * check both the current step text and which steps were entered. Forward moves come from a
 * published RequestToNavigateForwardsEvent or from ForwardCommand, and backward moves come from
 * BackwardCommand. The first test also counts the backward requests published on the shared
 * EventAggregator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Valrozo.LabelGen.Infrastructure.UI;
using Valrozo.LabelGen.Presentation;
using Xunit;

namespace Valrozo.Tests.LabelGenUI
{
    /// <summary>
    /// The wizard (layout, design, output) as MainViewModel drives it in MainviewWorkspaceRegion.
    /// The real step views are WPF controls, which Mono lacks, so steps here are plain views over
    /// MainWorkflowViewModelBase that name their neighbours like the real steps do.
    /// </summary>
    public class WizardNavigationTests
    {
        /// <summary>
        /// The wizard and the tests share this aggregator, so requests published here reach the
        /// wizard and backward requests it publishes reach BackRequested.
        /// </summary>
        private readonly EventAggregator events = new EventAggregator();
        private readonly Region workspace = new Region("MainviewWorkspaceRegion", true);
        /// <summary>
        /// Each Step gets the view types behind it and ahead of it, and a null end closes that
        /// direction, so the chain runs layout, design, output.
        /// </summary>
        private readonly Step layout = new Step(null, typeof(DesignView));
        private readonly Step design = new Step(typeof(LayoutView), typeof(OutputView));
        private readonly Step output = new Step(typeof(DesignView), null);
        private readonly MainViewModel wizard;
        /// <summary>
        /// BackRequested increments this, and only the first test subscribes it.
        /// </summary>
        private int backRequests;

        public WizardNavigationTests()
        {
            // Each view constructor also sets its Step's ViewText, so CurrentViewText can be
            // compared with the plain names Layout, Design and Output.
            workspace.Add(new LayoutView(layout));
            workspace.Add(new DesignView(design));
            workspace.Add(new OutputView(output));
            wizard = new MainViewModel(events, new RegionManagerWith(workspace));
        }

        [Fact]
        public void ForwardRequestAndBackCommandMoveThroughTheSteps()
        {
            events.GetEvent<RequestToNavigateBackwardsEvent>().Subscribe(BackRequested);
            wizard.NavigateToView(typeof(LayoutView));

            // The layout step's forward command publishes this request (double-click on a layout).
            events.GetEvent<RequestToNavigateForwardsEvent>().Publish(EmptyEventPayload.Empty);
            // After the published request the wizard is at Design, and this command moves it to
            // Output; Output has no forward type, so CanNavigateForwards is expected false.
            wizard.ForwardCommand.Execute(null);
            Assert.Equal("Output", wizard.CurrentViewText);
            Assert.False(wizard.CanNavigateForwards);

            // The two backward moves go from Output to Design and then from Design to Layout, and
            // the handler is expected to count one request for each.
            wizard.BackwardCommand.Execute(null);
            wizard.BackwardCommand.Execute(null);

            Assert.Equal("Layout", wizard.CurrentViewText);
            Assert.Equal(2, backRequests);
            // Design is the only step expected twice, entered once going forward and once coming
            // back; layout and output are each expected exactly once.
            Assert.Equal(1, layout.ArrivedCount);
            Assert.Equal(2, design.ArrivedCount);
            Assert.Equal(1, output.ArrivedCount);
        }

        [Fact]
        public void StepThatRefusesToBeLeftStaysActive()
        {
            wizard.NavigateToView(typeof(DesignView));
            // MayLeave is cleared only after Design is reached, so arriving there is unaffected.
            design.MayLeave = false;

            // Both ways out of Design are tried, the command backwards and the published request
            // forwards, and neither may move the wizard.
            wizard.BackwardCommand.Execute(null);
            events.GetEvent<RequestToNavigateForwardsEvent>().Publish(EmptyEventPayload.Empty);

            Assert.Equal("Design", wizard.CurrentViewText);
            // Summing the two counts checks in one assertion that neither neighbour was entered.
            Assert.Equal(0, layout.ArrivedCount + output.ArrivedCount);
        }

        private void BackRequested(EmptyEventPayload payload)
        {
            backRequests++;
        }

        /// <summary>
        /// View model for one wizard step, with fixed neighbour view types, an arrival counter, and
        /// a MayLeave switch that both leaving hooks return.
        /// </summary>
        private class Step : MainWorkflowViewModelBase
        {
            public Step(Type backward, Type forward)
            {
                BackwardViewType = backward;
                ForwardViewType = forward;
                // The navigation flags follow the neighbours, so a step with no view type in a
                // direction reports that it cannot go that way.
                CanNavigateBackwards = backward != null;
                CanNavigateForwards = forward != null;
                MayLeave = true;
            }

            public int ArrivedCount { get; private set; }

            public bool MayLeave { get; set; }

            /// <summary>
            /// StepView calls this with the step's display name, because ViewText is set only from
            /// inside the view model.
            /// </summary>
            public void Named(string text)
            {
                ViewText = text;
            }

            public override void OnNavigatedToHere()
            {
                ArrivedCount++;
            }

            public override bool OnNavigatingBackwardsFromHere()
            {
                return MayLeave;
            }

            public override bool OnNavigatingForwardsFromHere()
            {
                return MayLeave;
            }
        }

        /// <summary>
        /// The three subclasses differ only in type and display name. Those types are the values
        /// Step stores as its neighbours and the tests pass to NavigateToView.
        /// </summary>
        private abstract class StepView : IMainWorkflowView
        {
            protected StepView(Step step, string text)
            {
                step.Named(text);
                ViewModel = step;
            }

            public MainWorkflowViewModelBase ViewModel { get; private set; }
        }

        private class LayoutView : StepView
        {
            public LayoutView(Step step) : base(step, "Layout") { }
        }

        private class DesignView : StepView
        {
            public DesignView(Step step) : base(step, "Design") { }
        }

        private class OutputView : StepView
        {
            public OutputView(Step step) : base(step, "Output") { }
        }

        /// <summary>
        /// Region manager over a single region. A name lookup returns that region or null,
        /// enumeration yields only it, and both view registration methods throw
        /// NotSupportedException.
        /// </summary>
        private class RegionManagerWith : IRegionManager, IRegionCollection
        {
            private readonly IRegion region;

            public RegionManagerWith(IRegion region)
            {
                this.region = region;
            }

            public IRegionCollection Regions
            {
                // The manager serves as its own region collection, so Regions needs no separate
                // object.
                get { return this; }
            }

            public IRegion this[string regionName]
            {
                get { return regionName == region.Name ? region : null; }
            }

            public bool ContainsRegionWithName(string regionName)
            {
                return regionName == region.Name;
            }

            public IEnumerator<IRegion> GetEnumerator()
            {
                return new List<IRegion> { region }.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
            {
                throw new NotSupportedException();
            }

            public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
            {
                throw new NotSupportedException();
            }
        }
    }
}
