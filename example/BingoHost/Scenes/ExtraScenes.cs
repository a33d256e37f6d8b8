/*
 * Registers seven placeholder zone scenes, ZoneBackground1 to ZoneBackground6 plus the mega-bingo
 * overlay. Each has one root with a sprite renderer named after the lowercased scene name. It also
 * registers a scene holding one object per Advanced Inspector example component, with a few fields
 * filled and references linked so they show values.
 */
using AdvancedInspector;
using UnityEngine;
using static BingoHost.SceneKit;
using static BingoHost.Scenes;

namespace BingoHost
{
    // The blank zone backgrounds the loaders add, and the Advanced Inspector examples scene.
    public static class ExtraScenes
    {
        public const string ZoneBase = "ZoneBackground", MegaZone = "ZoneOverlay_MegaBingo", Examples = "AdvancedInspectorExamples";
        public const int Zones = 6;

        public static void Register()
        {
            for (int z = 1; z <= Zones; z++)
            {
                // The name is declared inside the loop, so each registered lambda captures its own
                // copy and builds its own zone instead of sharing the loop counter.
                string name = ZoneBase + z;
                Reg(name, () => Zone(name));
            }
            Reg(MegaZone, () => Zone(MegaZone));
            Reg(Examples, BuildExamples);
        }

        static void Zone(string name)
        {
            // The sprite name is the lowercased scene name, so ZoneBackground3 gets the sprite
            // zonebackground3.
            Spr("Background", Obj(name).transform, name.ToLowerInvariant());
        }

        static void BuildExamples()
        {
            EnsurePersistent();
            var root = Obj("Examples").transform;
            Add<AIExample2_Inspect>("Inspect", root);
            Add<AIExample3_InspectDynamic>("InspectDynamic", root);
            Add<AIExample5_Descriptor>("Descriptor", root);
            Add<AIExample8_Enum>("Enum", root);
            Add<AIExample20_RangeValue>("RangeValue", root);
            var parent = Add<AIExample22_DisplayAsParent>("DisplayAsParent", root);
            Add<AIExample23_Space>("Space", root);
            Add<AIExample24_Tabs>("Tabs", root);
            Add<AIExample25_Style>("Style", root).myField = 2.5f;
            Add<AIExample26_Toolbar>("Toolbar", root);
            var derived = Add<AIExample27_CreateDerived>("CreateDerived", root);
            var a = Add<AIExample_DerivedClassA>(derived.gameObject);
            var b = Add<AIExample_DerivedClassB>(derived.gameObject);
            var c = Add<AIExample_DerivedClassC>(derived.gameObject);
            // The three derived examples sit on the CreateDerived object and share it as owner. c
            // refers to a, and they are split across the two array fields.
            a.Owner = b.Owner = c.Owner = derived;
            c.subDerived = a;
            derived.myField = new AIExample_BaseClass[] { a, b };
            derived.myNoNameField = new AIExample_BaseClass[] { c };
            var ctor = Add<AIExample38_Constructor>("Constructor", root);
            ctor.constructors = new[] { ctor.InvokeConstructor() };
            Add<AIExample39_DynamicStatic>("DynamicStatic", root);
            Add<AIExample40_PropertyAttribute>("PropertyAttribute", root).examples = new[] { 1f, 2f, 3f };
            var inspect = Add<AIExample44_IInspect>("IInspect", root);
            inspect.material = new Material(Shader.Find("Standard")) { name = "ExampleMaterial" };
            // The example's transform field points at the DisplayAsParent object, not its own.
            inspect.transform = parent.transform;
        }
    }
}
