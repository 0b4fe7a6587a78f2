// The prefabs that the game loads by name from Resources (Resources.Load), as the project saved them.
using UnityEngine;
using static Build;

public static class Prefabs
{
    public static void Register()
    {
        // 화면 전환 페이드: 카메라 앞의 검은 판
        Resource("BlandCamera", root =>
        {
            Camera cam = Add<Camera>(root);
            cam.orthographicSize = 1f;
            SpriteRenderer blend = Add<SpriteRenderer>("Blend", root);
            blend.color = new Color(0f, 0f, 0f, 1f);
            blend.transform.localPosition = new Vector3(0f, 0f, 1f);
            Set(Add<SceneBlend>(root), "m_blendRender", blend);
        });

        Resource("WWWAssetLoader", root => Add<WWWAssetLoader>(root));

        // 배경음: 소스 두 개 (0: 재생, 1: 보조)
        Resource("sound/soundprefab/BGM", root =>
        {
            AudioSource[] sources = new AudioSource[2];
            for (int i = 0; i < sources.Length; i++)
            {
                sources[i] = Add<AudioSource>("Source" + i, root);
                sources[i].loop = i == 0;
            }
            Set(Add<BgmManager>(root), "m_bgmSource", sources);
        });

        // 효과음: 소스 네 개 (호출하는 쪽이 0-3 을 고른다)
        Resource("sound/soundprefab/SFX", root =>
        {
            AudioSource[] sources = new AudioSource[4];
            for (int i = 0; i < sources.Length; i++)
            {
                sources[i] = Add<AudioSource>("Source" + i, root);
            }
            Set(Add<SfxManager>(root), "m_sfxSource", sources);
        });

        // 네트워크 끊김 알림
        Resource("ConnectError", root =>
        {
            UIConnectError error = Add<UIConnectError>(root);
            Sprite("Back", root.transform, "popup_back");
            UISlider slider = Add<UISlider>("Slider", root);
            Sprite("Background", slider.transform, "loading_back");
            Set(error, "m_msg", Label("Msg", root.transform));
            Set(error, "m_slider", slider);
            Set(error, "m_sprite", Sprite("Foreground", slider.transform, "loading_bar"));
            Set(error, "m_ani", BoardAnim(root));
        });

        // 첫 접속 메뉴 설명: 닫기 버튼이 DestoryThis
        Resource("Tutorial/Prefabs/MenuTuto", root =>
        {
            Set(Add<MenuTuto>(root), "m_mainBack", Texture("Back", root.transform));
            Button("Close", root.transform, "tuto_close");
        });

        // 첫 플레이 설명: 닫기 버튼이 DestoryThis
        Resource("Tutorial/Prefabs/PlayTuto", root =>
        {
            Set(Add<PlayTuto>(root), "m_mainBack", Texture("Back", root.transform));
            Button("Close", root.transform, "tuto_close");
        });
    }
}
