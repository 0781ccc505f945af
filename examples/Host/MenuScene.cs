/*
 * Fills a new menu scene: a Store whose ids are made from its field names, then one object for
 * each UIRect or UIButton field of ButtonsNotifier (one per slot for arrays), each named after its
 * field. It then sets the starting alphas, colours and positions, and fills the remaining fields
 * by hand.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the menu scene as its scene file would hold it: the "DoNotEdit" Store with made-up ids
/// (no licence key), the menu object with its AudioSource and ButtonsNotifier, and an object of
/// its own for every panel, sprite, label and button that ButtonsNotifier names.
/// </summary>
public static class MenuScene
{
    public const string Name = "Menu";

    public static void Build()
    {
        Store store = new GameObject("DoNotEdit").AddComponent<Store>();
        // Each public Store field except the licence key gets "example." plus its lowered name, so
        // AndroidInApp1 holds "example.androidinapp1"; the two URL fields are overwritten just
        // below.
        foreach (FieldInfo field in typeof(Store).GetFields())
            if (field.Name != "GoogleLicenceKey") field.SetValue(store, "example." + field.Name.ToLowerInvariant());
        store.IOSURL = "https://apps.example/racing";
        store.AndroidURL = "https://play.example/racing";

        GameObject menu = new GameObject("Menu");
        menu.AddComponent<AudioSource>();
        ButtonsNotifier buttons = menu.AddComponent<ButtonsNotifier>();
        foreach (FieldInfo field in typeof(ButtonsNotifier).GetFields())
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            // Only widget and button fields are built here; the sprites, the sound and the
            // rewarded-ad panel are set by hand further down.
            if (!typeof(UIRect).IsAssignableFrom(type) && type != typeof(UIButton)) continue;
            if (!field.FieldType.IsArray)
            {
                field.SetValue(buttons, Widget(type, field.Name));
                continue;
            }
            // DayRewards gets five slots and every other array three, named by index, so speedBar
            // becomes speedBar0 to speedBar2, which View trims back to speedBar.
            Array widgets = Array.CreateInstance(type, field.Name == "DayRewards" ? 5 : 3);
            for (int i = 0; i < widgets.Length; i++) widgets.SetValue(Widget(type, field.Name + i), i);
            field.SetValue(buttons, widgets);
        }
        // Only MainMenu and Background start visible; View lists a panel only while its alpha is
        // above zero.
        foreach (FieldInfo field in typeof(ButtonsNotifier).GetFields())
            if (field.GetValue(buttons) is UIPanel panel) panel.alpha = field.Name == "MainMenu" || field.Name == "Background" ? 1 : 0;
        foreach (UI2DSprite day in buttons.DayRewards) day.color = new Color(0.5f, 0.5f, 0.5f, 1);

        buttons.MoreButtons.transform.localPosition = new Vector3(-460, -860);
        buttons.Rating.transform.localPosition = new Vector3(-460, -760);
        buttons.NoAds.transform.localPosition = new Vector3(-460, -660);
        buttons.Restore.transform.localPosition = new Vector3(-460, -560);
        buttons.Facebook.transform.localPosition = new Vector3(-460, -460);

        // Seven empty slots, one for each of the race scene's seven cars.
        buttons.cars = new Sprite[7];
        buttons.CashSound = new AudioClip { name = "CashSound" };
        buttons.RewardedAdPanel = new GameObject("RewardedAdPanel");
        // Inactive from the start, so View lists it under hidden objects.
        buttons.RewardedAdPanel.SetActive(false);
        // The field is private, so it is set by reflection; if it were renamed, GetField would
        // return null and this line would throw.
        typeof(ButtonsNotifier).GetField("RewardedVideoId", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(buttons, "example.rewardedvideo");
    }

    static Component Widget(Type type, string name)
    {
        MethodInfo add = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type);
        return (Component)add.Invoke(new GameObject(name), null);
    }
}
