// The prefabs Stg6–Stg9 load by path (setBottomObj, setMiddleObj): blank placeholders holding only
// the children, components, tags and start states the stage scripts look up. The prefabs StgBase
// itself names are GameScene's; Common/BlackFadeIn and Common/BlackFadeOut are registered by Scenes.
using UnityEngine;

public static class StagePrefabs
{
	// Background parts by room. A bare name is a tapable part (UISprite + BoxCollider, which StgBase
	// binds to setBgColliderAction); after the name "." = a sprite only, "-" = starts inactive,
	// "~" = sprite and collider start disabled.
	static readonly (int no, string[] parts)[] Bgs = {
		(1, new[] { "kyousitu_kokuban", "kyousitu_kyoutaku", "kyousitu_keijiban", "kyousitu_tukue", "kyousitu_map-", "kyousitu_moji." }),
		(2, new[] { "rouka_Oku", "rouka_Mado" }),
		(3, new[] { "taikukan_Iriguchi" }),
		(4, new[] { "tosyositu_hondana", "tosyositu_PC", "tosyositu_mado", "tosyositu_kaunta", "tosyositu_tana", "tosyositu_tukue", "bg_tosyositu_PC." }),
		(5, new[] { "sityoukaku_mado", "sityoukaku_tobira", "sityoukaku_tukue", "sityoukaku_plate", "sityoukaku_yuka", "sityoukaku_saku." }),
		(6, new[] { "syoukouguti_keijiban", "syoukouguti_getabako", "bg_syoukouguti_houki-", "bg_keiziban", "keiziban_card-", "pera~" }),
		(7, new[] { "nakaniwa_bench", "nakaniwa_haisuikou", "nakaniwa_kousya", "nakaniwa_ueki", "bg_taikukan", "bg_sumaho-", "nakaniwa_open_mizo.~" }),
		(10, new[] { "kyousitu_moji.", "kyousitu_keijiban." }),
		(12, new[] { "bg_saiban1.~", "bg_saiban2.~" }),
	};

	public static void Register()
	{
		// rooms; Stg7 sets the root sprite's depth, Stg9 removes them by the tag
		foreach (var (no, parts) in Bgs)
			Host.RegisterPrefab("Bg_still/Bg" + no.ToString("00"), bg => {
				bg.tag = "NormalBg";
				bg.AddComponent<UISprite>();
				foreach (string p in parts) Part(bg, p);
			});
		// characters a room or a talk row shows, tapped to talk
		foreach (int n in new[] { 4, 5, 6, 7, 8, 9, 10, 12, 33 })
			Host.RegisterPrefab("Chara/Chara" + n, go => {
				go.tag = "Chara";
				go.AddComponent<UISprite>();
				go.AddComponent<BoxCollider>();
			});
		for (int n = 1; n <= 7; n++) Host.RegisterPrefab("NowPlacePanel" + n, go => go.tag = "NowPlacePanel");
		// full pictures, over the gray screen that showPicDetail raises to 6004; a tap closes them
		foreach (int n in new[] { 4, 7, 9, 10, 11, 12, 13, 17, 18, 19 })
			Host.RegisterPrefab("ZmItem" + n + "PicDetail", go => go.AddComponent<UISprite>().depth = 6005);
		foreach (string p in new[] { "Bg_still/bg_taikukan", "Bg_still/bg_sityoukaku", "Bg_still/bg_sityoukakusitu3", "Bg_still/bg_town" })
			Host.RegisterPrefab(p, go => { });
		// the eyelids over the classroom (Stg7 scToKyousitu1/2): Mabataki switches the eye's
		// UISpriteAnimation off and, 14–15 s later, on again; "mabuta" (no 2 or 3) blinks after 0.9 s
		Host.RegisterPrefab("MabutaWidget", go => {
			go.AddComponent<UISprite>().spriteName = "mabuta";
			var eye = new GameObject("Eye");
			eye.transform.SetParent(go.transform, false);
			eye.AddComponent<UISprite>().spriteName = "eye";
			Mabataki m = go.AddComponent<Mabataki>();
			m.goNicsEye = eye;
			m.uisaNicsEye = eye.AddComponent<UISpriteAnimation>();
		});

		// sprites with an alpha tween (1 s): from, to, and whether it runs from the start
		Host.RegisterPrefab("Bg_still/bg_kabin", go => Scenes.Fade(go, 0f, 1f, false));		// Stg6 scKaisou starts it
		Host.RegisterPrefab("Bg_still/bg_room", go => Scenes.Fade(go, 0f, 1f, true));			// Stg6 sets from = 1 at once
		Host.RegisterPrefab("Bg_still/still_child", go => Scenes.Fade(go, 1f, 0f, false));		// Stg9 row 26 starts it
		Host.RegisterPrefab("Common/BlackScreen", go => Scenes.Fade(go, 1f, 0f, false));		// Stg8 lifts it after talk 2
		Host.RegisterPrefab("Common/BlackFadeInNoDes", go => Scenes.Fade(go, 0f, 1f, true));	// placed by hand, never started
		Host.RegisterPrefab("Common/RedFadeOut", go => Scenes.Fade(go, 1f, 0f, true));
		Host.RegisterPrefab("Common/RedFadeInOut", go => Scenes.Fade(go, 0f, 1f, true));
	}

	static void Part(GameObject bg, string spec)
	{
		int end = spec.IndexOfAny(new[] { '.', '-', '~' });
		var go = new GameObject(end < 0 ? spec : spec.Substring(0, end));
		go.transform.SetParent(bg.transform, false);
		bool on = !spec.Contains("~");
		go.AddComponent<UISprite>().enabled = on;
		if (!spec.Contains(".")) go.AddComponent<BoxCollider>().enabled = on;
		if (spec.Contains("-")) go.SetActive(false);
	}
}
