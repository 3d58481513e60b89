/*
 * Creates scene objects in code. Each helper makes a named GameObject through Obj, optionally
 * under a parent, and adds one component to it. Widgets walks a script's fields by reflection and
 * fills the empty widget fields with new child objects. Callers set the fields they care about
 * first and call Widgets last, because it only fills what is still null.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Small helpers for building scenes: objects, bodies, labels and widget fields.</summary>
    static class Build
    {
        public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true, string tag = null)
        {
            var go = new GameObject(name);
            // SetParent runs before localPosition, so x and y are measured from the parent; an
            // object with no parent sits at that world position.
            if (parent != null) go.transform.SetParent(parent.transform);
            go.transform.localPosition = new Vector3(x, y, 0f);
            if (tag != null) go.tag = tag;
            // The object is switched off after its tag is set; children added to it later stay
            // hidden until it is switched on.
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Calls Obj with x and y left at 0, so the object starts at its parent's origin, and
        /// returns the added component rather than the object.
        /// </summary>
        public static T Script<T>(string name, GameObject parent = null, bool active = true, string tag = null) where T : Component, new() =>
            Obj(name, parent, active: active, tag: tag).AddComponent<T>();

        public static Text Label(GameObject parent, string name, string text = "")
        {
            var label = Obj(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        public static Button Button(GameObject parent, string name, bool active = true)
        {
            var go = Obj(name, parent, active: active);
            // Every button made here carries an Image on the same object, including the buttons
            // Widgets makes for Button fields.
            go.AddComponent<Image>();
            return go.AddComponent<Button>();
        }

        public static Image Image(GameObject parent, string name, bool active = true) =>
            Obj(name, parent, active: active).AddComponent<Image>();

        /// <summary>Gives an object of the game world a blank sprite of that name.</summary>
        public static void Draw(GameObject go, string sprite) => go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);

        public static Rigidbody2D Body(GameObject go, float radius, string tag)
        {
            go.tag = tag;
            // Overwrites any tag already on the object and adds the collider before the body; only
            // the body is returned.
            go.AddComponent<Collider2D>().radius = radius;
            return go.AddComponent<Rigidbody2D>();
        }

        public static Slider Slider(GameObject parent, string name, float max)
        {
            var slider = Obj(name, parent).AddComponent<Slider>();
            // Only the maximum is set; the minimum and current value keep their defaults.
            slider.maxValue = max;
            return slider;
        }

        /// <summary>
        /// Gives every unset widget field (Text, Button, Image, Slider, Toggle, RawImage, Transform,
        /// GameObject, SpriteRenderer, ParticleSystem) of a script or data object a child object of
        /// owner named after the field.
        /// </summary>
        public static T Widgets<T>(T target, GameObject owner = null)
        {
            // A target that is not a Component gives null here and throws, so data objects must be
            // passed with an owner.
            owner = owner ?? (target as Component).gameObject;
            // Takes public fields and fields marked SerializeField, private ones included; other
            // private fields are skipped even when their type matches.
            var fields = target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.IsPublic || f.GetCustomAttribute<SerializeField>() != null);
            foreach (var field in fields)
            {
                // Fields already set are left alone, which is why callers assign their own objects
                // before calling this.
                if (field.GetValue(target) != null) continue;
                object widget = null;
                var type = field.FieldType;
                if (type == typeof(Button)) widget = Button(owner, field.Name);
                else if (type == typeof(GameObject)) widget = Obj(field.Name, owner);
                else if (type == typeof(Transform)) widget = Obj(field.Name, owner).transform;
                else if (type == typeof(Text) || type == typeof(Image) || type == typeof(Slider) || type == typeof(Toggle)
                    || type == typeof(RawImage) || type == typeof(SpriteRenderer) || type == typeof(ParticleSystem))
                {
                    var go = Obj(field.Name, owner);
                    // AddComponent<T> is built for the field's type at run time, so one branch
                    // serves all of these component types.
                    widget = typeof(GameObject).GetMethod(nameof(GameObject.AddComponent)).MakeGenericMethod(type).Invoke(go, null);
                }
                // A field of any other type, such as a list or a number, leaves widget null and
                // stays untouched.
                if (widget != null) field.SetValue(target, widget);
            }
            // Returning the target lets one call both create a script and fill it.
            return target;
        }
    }
}
