/*
 * Exercises the controller plug-in layer: finding BaseController subclasses by their Controller
 * attribute in a "controller" folder beside the test binaries, the factory that gives out fresh
 * instances by name, target-flag matching that enables a plug-in's button, and the editor
 * concourse builder that assigns ids and z-indexes. The plug-in classes declared here are the
 * fixtures, and they are found because the discovery test copies this test assembly into the
 * scanned folder. The concourse tests pass its events through a ControllerEvents relay to a
 * recording listener, so the listener's list shows the order in which the concourse raised them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Elderel.Controller;
using Elderel.Controller.Concourse.Editor;
using Xunit;

namespace Elderel.Tests.Controller
{
    /// <summary>
    /// Registered under "zTestPublic". The tag set in the constructor is the prefix used by the
    /// builder and by AccordIDRule, so items of this plug-in get ids such as "pub1".
    /// </summary>
    [Controller("zTestPublic", Description = "", Author = "", CreateDate = "")]
    public class PublicPlugin : BaseController
    {
        public PublicPlugin()
        {
            IDTag = "pub";
        }

        /// <summary>
        /// Answers two target bits, and the enablement test checks targets against this pair.
        /// </summary>
        public override CirculatesTarget.ETarget GetAegisTargets()
        {
            return CirculatesTarget.ETarget.FIELD_SINGLE | CirculatesTarget.ETarget.FIELD_MULTIPLE;
        }
    }

    /// <summary>
    /// Written with the Attribute suffix and internal visibility, and the discovery test expects it
    /// to be registered like the public one. It sets no tag and overrides no targets, so it is the
    /// plain case in the enablement and id-rule tests.
    /// </summary>
    [ControllerAttribute("zTestInternal")]
    internal class InternalPlugin : BaseController
    {
    }

    /// <summary>
    /// Carries the attribute but does not derive from BaseController, so discovery is expected to
    /// leave it out of the factory's types.
    /// </summary>
    [Controller("zTestNotAController")]
    public class NotAController
    {
    }

    /// <summary>
    /// Records, in order, which of the overridden hooks Insert calls. NewText is the value
    /// ExecNewTextController returns.
    /// </summary>
    public class InsertPlugin : BaseController
    {
        public bool NewText;
        public List<string> Calls = new List<string>();

        protected override void CreateForm() { Calls.Add("form"); }

        protected override bool ExecNewTextController() { return NewText; }

        protected override void ClickInsert() { Calls.Add("insert"); }
    }

    public class ControllerTests
    {
        /// <summary>
        /// Implements all three listener interfaces and writes each event as "add id", "remove id"
        /// or "changed id ArgType", so one list shows the order across all three kinds.
        /// </summary>
        private class Listener : IAddConcourse, IRemoveConcourse, IConcourseItemChanged
        {
            public List<string> Events = new List<string>();
            public void AddConcourseItem(IControllerConcourseItem item) { Events.Add("add " + item.ID()); }
            public void RemoveConcourseItem(IControllerConcourseItem item) { Events.Add("remove " + item.ID()); }
            public void ItemChanged(IControllerConcourseItem item, object arg) { Events.Add("changed " + item.ID() + " " + arg.GetType().Name); }
        }

        [Fact]
        public void SearchAttributesRegistersThePlugInsOfTheControllerFolderByName()
        {
            // The test assembly is copied into the scanned folder so that its fixture classes are
            // found. A text file named as a DLL checks that a file which cannot be loaded does not
            // stop the scan.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "controller");
            Directory.CreateDirectory(folder);
            string copy = Path.Combine(folder, "ControllerTestPlugins.dll");
            File.Copy(typeof(PublicPlugin).Assembly.Location, copy, true);
            File.WriteAllText(Path.Combine(folder, "broken.dll"), "not an assembly");
            try
            {
                ControllerGlobal.Instance.SearchAttributes();
            }
            finally
            {
                // Both files are deleted even if the scan throws.
                File.Delete(copy);
                File.Delete(Path.Combine(folder, "broken.dll"));
            }

            SortedDictionary<string, Type> types = ControllerFactory.Instance.Types;
            Assert.Equal(typeof(PublicPlugin).FullName, types["zTestPublic"].FullName);
            Assert.Equal(typeof(InternalPlugin).FullName, types["zTestInternal"].FullName);
            Assert.False(types.ContainsKey("zTestNotAController"));

            BaseController first = ControllerFactory.Instance.Acquire("zTestPublic");
            Assert.Equal("pub", first.IDTag);
            // Acquire builds a new instance on each call, with the constructor's tag already set.
            // It returns null for a name that was never registered.
            Assert.NotSame(first, ControllerFactory.Instance.Acquire("zTestPublic"));
            Assert.Null(ControllerFactory.Instance.Acquire("zTestMissing"));
        }

        [Fact]
        public void ButtonIsEnabledOnlyWhenEveryBitOfTheTargetIsAnswered()
        {
            // A target made only of FIELD_SINGLE and FIELD_MULTIPLE enables the plug-in.
            // FIELD_SINGLE | Text does not, because the Text bit is not answered. MaterialProject
            // is expected to enable it even though that bit is not among the answered ones.
            BaseController plugin = new PublicPlugin();
            plugin.SetCurrentTarget(CirculatesTarget.ETarget.FIELD_SINGLE);
            Assert.True(plugin.OjbectEnabled());
            plugin.SetCurrentTarget(CirculatesTarget.ETarget.FIELD_SINGLE | CirculatesTarget.ETarget.FIELD_MULTIPLE);
            Assert.True(plugin.OjbectEnabled());
            plugin.SetCurrentTarget(CirculatesTarget.ETarget.FIELD_SINGLE | CirculatesTarget.ETarget.Text);
            Assert.False(plugin.OjbectEnabled());
            plugin.SetCurrentTarget(CirculatesTarget.ETarget.MaterialProject);
            Assert.True(plugin.OjbectEnabled());

            // Without a GetAegisTargets override, the plain plug-in is expected to be enabled for
            // MaterialProject combined with 建筑块.
            BaseController plain = new InternalPlugin();
            plain.SetCurrentTarget(CirculatesTarget.ETarget.MaterialProject | CirculatesTarget.ETarget.建筑块);
            Assert.True(plain.OjbectEnabled());
        }

        [Fact]
        public void InsertCreatesTheFormOnceAndLeavesTheClickToTheNewTextController()
        {
            // Insert runs once with NewText false and once with it true. Across both calls the
            // form is expected to be created once and ClickInsert to run once, in that order.
            InsertPlugin plugin = new InsertPlugin();
            plugin.Insert(null);
            plugin.NewText = true;
            plugin.Insert(null);
            Assert.Equal(new[] { "form", "insert" }, plugin.Calls);
        }

        [Fact]
        public void BuilderHandsOutIdsAndZIndexesAndTheConcourseReportsAddChangeAndRemove()
        {
            // Events travel from the concourse to ControllerEvents to Listener. The listener is
            // registered on the relay, and the relay on the concourse that NewConcourse creates.
            EditorControllerConcourseBuilder builder = new EditorControllerConcourseBuilder();
            ControllerEvents events = new ControllerEvents();
            Listener listener = new Listener();
            events.AddItemAddEvent(listener);
            events.AddItemRemoveEvent(listener);
            events.AddItemChangedEvent(listener);
            builder.NewConcourse();
            builder.Concourse().AddItemAddEvent(events);
            builder.Concourse().AddItemRemoveEvent(events);
            builder.Concourse().AddItemChangedEvent(events);
            BaseController plugin = new PublicPlugin();
            builder.AddControllers(plugin);

            // The id is the plug-in's tag plus a counter, and the z-index follows the same count:
            // the first item is "pub1" at 1, the next "pub2" at 2.
            IControllerConcourseItem first = builder.NewControllerItem(plugin);
            Assert.Equal("pub1", first.ID());
            Assert.Equal(1, first.ZIndex());
            // Content set on the builder's initial item is what first.Content() returns later.
            // EffectiveNewControllerItem confirms the item before it is added.
            builder.GetInitialItem(first).SetContent("<div id='pub1'></div>");
            Assert.True(builder.EffectiveNewControllerItem(first));
            builder.Concourse().AddItem(first);

            IControllerConcourseItem dropped = builder.NewControllerItem(plugin);
            Assert.Equal("pub2", dropped.ID());
            Assert.Equal(2, dropped.ZIndex());
            // Abandoning an item gives back its id and z-index, so the next new item is again
            // "pub2" at 2. The abandoned item is never added, so it raises no add event.
            builder.IneffectiveNewControllerItem(dropped);

            IControllerConcourseItem second = builder.NewControllerItem(plugin);
            Assert.Equal("pub2", second.ID());
            Assert.Equal(2, second.ZIndex());
            Assert.True(builder.EffectiveNewControllerItem(second));
            builder.Concourse().AddItem(second);

            // The same concourse answers lookups by item id, by view id, by the bare id passed as
            // an object, and by plug-in tag, which matches both items.
            Assert.Same(first, builder.Concourse().GetItem(builder.ItemIDPredicate("pub1")));
            Assert.Same(second, builder.Concourse().GetItem(builder.ViewIDPredicate("pub2")));
            Assert.Same(first, builder.Concourse().GetItem((object)"pub1"));
            Assert.Equal(2, builder.Concourse().GetItems(builder.SameControllerPredicate("pub")).Length);
            Assert.Equal("<div id='pub1'></div>", first.Content());

            // The change notice is addressed by id, and the listener sees it with the argument's
            // type name. Removing first raises a remove event and leaves no item with id "pub1".
            builder.Concourse().NotifiedItemChanged((object)"pub2", new ControllerItemViewChanged());
            builder.Concourse().RemoveItem(first);
            Assert.Null(builder.Concourse().GetItem(builder.ItemIDPredicate("pub1")));
            Assert.Equal(new[] { "add pub1", "add pub2", "changed pub2 ControllerItemViewChanged", "remove pub1" }, listener.Events);
            Assert.Same(builder.Concourse(), Elderel.Controller.Concourse.Concourse.Instance.GetConcourse());
        }

        [Fact]
        public void TopAndBottomMoveAnItemPastTheOthers()
        {
            // The loop adds three items at z-indexes 1, 2 and 3.
            EditorControllerConcourseBuilder builder = new EditorControllerConcourseBuilder();
            builder.NewConcourse();
            BaseController plugin = new PublicPlugin();
            IControllerConcourseItem[] items = new IControllerConcourseItem[3];
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = builder.NewControllerItem(plugin);
                builder.EffectiveNewControllerItem(items[i]);
                builder.Concourse().AddItem(items[i]);
            }

            // Top lifts items[0] to 4, one past the highest. A second Top on the item already on
            // top keeps it at 4, and the next new item takes 5 above it before being abandoned.
            Assert.Equal(4, items[0].Top());
            Assert.Equal(4, items[0].Top());
            IControllerConcourseItem next = builder.NewControllerItem(plugin);
            Assert.Equal(5, next.ZIndex());
            builder.IneffectiveNewControllerItem(next);
            // Bottom sends items[2] to -1, which the concourse then reports as its lower limit
            // marker. Upper moves items[1] from 2 to 3 and returns true.
            Assert.Equal(-1, items[2].Bottom());
            Assert.Equal(-1, builder.Concourse().ZIndexLowerLimitMarker());
            Assert.True(items[1].Upper());
            Assert.Equal(3, items[1].ZIndex());
        }

        [Fact]
        public void BaseIdRuleAcceptsIdsStartingWithTheTag()
        {
            // An id is accepted only when it starts with the tag "pub". Null is refused, and a
            // plug-in with no tag refuses "pub12".
            BaseController plugin = new PublicPlugin();
            Assert.True(plugin.AccordIDRule("pub12"));
            Assert.False(plugin.AccordIDRule("xpub12"));
            Assert.False(plugin.AccordIDRule(null));
            Assert.False(new InternalPlugin().AccordIDRule("pub12"));
        }

        [Fact]
        public void DialogAndPlugInNamesOfOneModeAreTheSameValue()
        {
            // Each pair is two enum names for one value, so code using either name compares equal.
            // FullScreen and Customize are distinct values.
            Assert.Equal(DisplayMode.FullScreen, DisplayMode.Full);
            Assert.Equal(DisplayMode.FullScreen, DisplayMode.AutoFit);
            Assert.Equal(DisplayMode.Custom, DisplayMode.Zoom);
            Assert.Equal(DisplayMode.CustomSize, DisplayMode.Stretching);
            Assert.Equal(DisplayMode.OriginalSize, DisplayMode.ActualImage);
            Assert.Equal(DisplayMode.Customscale, DisplayMode.Proportion);
            Assert.NotEqual(DisplayMode.FullScreen, DisplayMode.Customize);
            Assert.Equal(OfficeDocumentType.Word, OfficeDocumentType.WORD);
            Assert.Equal(OfficeDocumentType.PowerPoint, OfficeDocumentType.PPT);
        }
    }
}
