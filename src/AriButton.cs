/*
 * Shows a cycling set of dialogue lines through the text system each time the button is clicked.
 * It disables itself while the shared lock flag is set. The `stage` field picks which group of
 * lines plays, and `Proceed` moves to the next group. The `step` field walks through the lines of
 * that group and wraps back to the first one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AriButton : MonoBehaviour
{
    public ConviniTextSystem conviniTextSystem;
    public Waiter waiter;
    /// <summary>
    /// Static, so one lock is shared by every `AriButton`; `Update` reads it each frame and
    /// `OnClick` checks it again.
    /// </summary>
    public static bool clickUnabled = false;
    /// <summary>
    /// Row index into `comments`; zero-based over the five groups.
    /// </summary>
    private int stage;
    private int step;

    /// <summary>
    /// Jagged array of script strings: five groups holding 2, 2, 1, 3 and 4 lines, each handed
    /// unchanged to `SetNewText`.
    /// </summary>
    string[][] comments = {
        new string[] {
        "$ S(a104); @(a, お仕事の内容によって、手に入るたからものが違うみたいですよ！);",
        "$ S(a105); @(a, あと、時間が長い方がいいものが出ると思います！);" },

        new string[] {
        "$ S(a103); @(a, あれっ、ちょっと変になっちゃいましたね。);",
        "$ S(a104); @(a, でも大丈夫です。\n先輩が心配することなんて、ここには一つもありませんから。);"},

        new string[] {
        "$ S(a104); @(a, 細かいことは気にせずいきましょう！\nポジティブです！);" },

        new string[] {
        "$ S(a108); @(a, ごめんなさい、これヒメコには直せないんです。);",
        "$ S(a104); @(a, でも大丈夫です、まだ戻れますよ。);",
        "$ S(a101); @(a, ……余計なものを触ろうとしなければ。);" },

        new string[] {
        "$ S(a115); @(a, 友人が動かなくなった後、私は血の海の中で声が涸れるまで泣き喚いた。誰も助けに来てくれなかったから、彼女の死体と椅子に拘束された私の姿が発見されたのは、それから半日後になった。\n大好きだった友人の血で濡れた服が、髪が、身体に張り付いて、そのまま乾いていった。友人の裂けた腹からこぼれ出した薄紅色と灰色の内容物が、それらが放つ異臭が、目を見開いたままぴくりとも動かない表情が、その身体に止まる蠅が、私の正気を少しずつ削いで行った。胃の中のものがなくなるまで嘔吐し、ようやく発見された頃には、私は口も聞けなくなっていた。);",
        "$ S(a115); @(a, 君からは、たくさんのものを貰ってきたはずだから。君が私の人生にいてくれてよかったって、いつか、そう思えるように。何度でも。————何度でも、君の裂かれた腹と、こぼれ落ちる臓物を思い出す。何度でも君の悲鳴を聞く、何度でも壁に貼られた██が血に染まっていくのを見る、何度でもワイヤーが肌に食い込むのを感じる、何度でも君の内容物と自分の吐瀉物の混ざった臭いを嗅ぐ、何度でも君の血の暖かさを思い出す、何度でも君の言葉を反芻する、何度でも何度でも何度でも、私はあの日に帰る。帰れる。また帰れる。まだできる。私にはまだできる。君と友達でいるためにずっとずっと友達でいるためにもうどこにもいない君を寂しがらせないためにまだきっとやれることがある。);",
        "$ S(a115); @(a, 全て忘れるのが正しい。きっと。\n私たちの思い出には、どうしようもなくけちがついている。まるでアルバムの最後のページを黒で塗り潰したように。\nそれでも私は、たまにこのアルバムを開きたくなる。そしてその度に、胸の奥にある宝物に触れたような、ひどく暖かい気持ちが込み上げてくる。\n君は今でも私の一番の友達だし、こんな最高の友達を持てた私は幸せ者だと、私はようやく、そう思えるようになった。);",
        "$ S(a115); @(a, ……しかし私は、とうとう気が付いてしまったのだ。\n君が私の唯一などではなかったことに。\n君がいつの間にか、私の一番ではなくなっていたことに。\n私はあの時確かに、君ともう一人を秤にかけて、そしてまだ会える可能性のある方を選んだ。\n薄々分かっていながらも、ここだけは、と守ってきた線が、壊れた。\nこんなことに気付きたくなんてなかった。優しい記憶に埋もれて甘い夢だけを見ていたかった。けれども、一度壊れたものは直せやしなかった。\nだから私は……。);" }
    };
    // Start is called before the first frame update
    void Start()
    {
        stage = 0;
        step = 0;
        // Clears the shared static lock, so a starting instance also unlocks any other
        // `AriButton`.
        clickUnabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Both flags are needed, because `interactable` stops the click while turning off
        // `raycastTarget` lets pointer events pass through the image.
        if (clickUnabled)
        {
            this.GetComponent<Button>().interactable = false;
            this.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            this.GetComponent<Button>().interactable = true;
            this.GetComponent<Image>().raycastTarget = true;
        }
    }

    public void Proceed()
    {
        // Starts the next group from its first line.
        stage++;
        step = 0;
    }
    public void OnClick()
    {
        // A click during a wait or while locked is dropped without advancing `step`.
        if (waiter.isWaiting || clickUnabled) return;
        // Wraps after the last line: stage 0 has 2 lines, so clicks show 0, 1, then step 2 > 1
        // resets to 0.
        if (step > comments[stage].Length - 1)
        {
            step = 0;
        }
        conviniTextSystem.SetNewText(comments[stage][step]);
        step++;
    }
}
