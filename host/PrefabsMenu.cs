// The prefabs that the menu and loading scenes point at from serialized fields (character cards, item
// entries, event icons, the gold box, the comic), as the project saved them.
using UnityEngine;
using static Build;

public static class PrefabsMenu
{
    public static GameObject CharacterEle;
    public static GameObject ItemView;
    public static GameObject[] EventIcons;
    public static GameObject Toon;

    public static void Register()
    {
        // 메뉴의 캐릭터 한 장
        CharacterEle = Template("CharacterViewEle", root =>
        {
            UITexture tex = Add<UITexture>(root);
            tex.SetDimensions(400, 500);
            UICharacterViewEle ele = Add<UICharacterViewEle>(root);
            Set(ele, "m_uiTexture", tex);
            Set(ele, "m_tweenPos", Tween<TweenPosition>(root));
        });

        // 시작 준비 창의 아이템 한 칸: 누르면 Click
        ItemView = Template("ItemView", root =>
        {
            Add<BoxCollider>(root);
            ItemView view = Add<ItemView>(root);
            Set(view, "m_icon", Sprite("Icon", root.transform));
            Set(view, "m_price", Label("Price", root.transform));
            Set(view, "m_checkIcon", Sprite("Check", root.transform, "check"));
            Set(view, "m_myTrs", root.transform);
        });

        // 금상자 여는 연출: 자동 재생 클립의 이벤트가 WaveBox, ViewParticle, AniFinish
        GameObject particle = Template("GoldBoxParticle", root => Add<ParticleSystem>(root));
        GameObject goldBox = Template("GoldBoxView", root =>
        {
            Add<SpriteRenderer>(root);
            GoldBoxView view = Add<GoldBoxView>(root);
            Set(view, "m_particle", particle);
            Set(view, "m_audioSource", Add<AudioSource>(root));
            Anim(root, true, Clip("GoldBoxOpen", 2f, (0.1f, "WaveBox"), (1.2f, "ViewParticle"), (2f, "AniFinish")));
        });

        // 이벤트 아이콘 (서버의 이벤트 번호 순): 0 금상자, 1 스타벅스
        EventIcons = new GameObject[]
        {
            Template("GoldBoxEvent", root =>
            {
                Sprite("Icon", root.transform, "event_goldbox");
                Add<BoxCollider>(root);
                Add<EventIconInterface>(root).m_iconHeight = 100f;
                Set(Add<GoldBoxEvent>(root), "m_goldBoxPrefab", goldBox);
            }),
            Template("StarbucksEvent", root =>
            {
                Sprite("Icon", root.transform, "event_starbucks");
                Add<BoxCollider>(root);
                Add<EventIconInterface>(root).m_iconHeight = 100f;
                Add<StartBucksEvent>(root);
            }),
        };

        // 첫 플레이 만화: 확인 버튼이 Ok
        Toon = Template("Toon", root =>
        {
            GameObject view = Obj("View", root);
            for (int i = 1; i <= 4; i++)
            {
                Texture("Page" + i, view.transform).SetDimensions(720, 320);
            }
            Button("OkButton", root.transform, "toon_ok");
            Set(Add<ToonEle>(root), "viewObjTrs", view.transform);
        });
    }
}
