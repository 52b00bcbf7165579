/*
 * Builds a prize wheel from the rewards array, spins it to a randomly chosen reward and plays the
 * payout. Start turns each reward's probability into a running start fraction, then places one
 * part and one divider per reward around the wheel. A click either asks Service for a video or
 * goes straight to StartSpinRoulette. That method hides the back button and drops the start
 * button, and then SpinRoulette picks the reward and tweens the wheel. When the tween ends, the
 * reward's action runs and ShowButtonAnimation shows the result, flies coins and restores both
 * buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class RouletteUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several instances exist, the last one to wake is kept.
    /// </summary>
    public static RouletteUI instance;

    public GameObject coinsPrefab;
    public Transform targetPos;
    public Transform originPos;
    public Transform parentsPos;
    public Text coinText;

    [SerializeField] Button StartSpinButton = null;  //开始转盘
    [SerializeField] Button BackButton = null;       //返回

    [SerializeField] Transform rouletteRotaterBase = null;  //转盘本身
    [SerializeField] Image roulettePartitionPrefab = null;  //转盘上部分

    [SerializeField] Transform RewardViewBase = null;  
    [SerializeField] Transform RewardViewLight = null;
    [SerializeField] Image RewardViewIcon = null;
    [SerializeField] Text RewardViewName = null;

    [SerializeField] UnityAction test;


    /// <summary>
    /// Probabilities are fractions of a full turn, so they are meant to sum to 1; each reward's
    /// slice is accumulationProb up to accumulationProb + probability.
    /// </summary>
    [SerializeField] RewardData[] rewards = null;//奖励数据
    /// <summary>
    /// Handle of the running result coroutine, or null when none runs; StartSpinRoulette stops it.
    /// </summary>
    Coroutine buttonAnimationCoroutine = null;

    private void Awake()
    {
               instance = this;
    }

    void Start()
    {
        gameObject.SetActive(true);

        BackButton.gameObject.SetActive(true);
        StartSpinButton.gameObject.SetActive(false);
        RewardViewBase.gameObject.SetActive(false);

        //播放按钮动画
        StartCoroutine(ShowStartButtonAnimation()); 

        StartSpinButton.onClick.AddListener(() => { OnStartSpinButtonClick();});

        // Only deactivates this object; Start does not run again on re-enable, so the wheel is not
        // rebuilt.
        BackButton.onClick.AddListener(() => { gameObject.SetActive(false); });//返回
        /// 计算转盘上每部分的始末比
        float acc = 0.0f;
        // Running sum, e.g. probabilities 0.5, 0.3 and 0.2 give start fractions 0, 0.5 and 0.8.
        for (int i = 0; i < rewards.Length; i++)
        {
            rewards[i].accumulationProb = acc;
            acc += rewards[i].probability;
        }

        //转盘各部分
        foreach (var reward in rewards)
        {
            var part = Instantiate(reward.PartBasePrefab, rouletteRotaterBase);
            part.gameObject.SetActive(true);
            part.Set(reward);
        }
        //转盘分割线
        foreach (var reward in rewards)
        {
            var partition = Instantiate(roulettePartitionPrefab, rouletteRotaterBase);
            partition.gameObject.SetActive(true);
            // Each divider sits at its reward's start fraction, negated; with the example above
            // they are at 0°, -180° and -288°.
            partition.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -reward.accumulationProb * 360f);
        }
    }

    public void OnStartSpinButtonClick()
    {
        // A spin hides the back button until its result has been shown; a tap meanwhile is ignored.
        if (!BackButton.gameObject.activeSelf) return;
        // A value of 1 hands off to Service.CallVideo(4), 0 spins at once, and any other value
        // does nothing.
        if (GlobalValue.VideoAppear == 1)
        {
            GameObject.Find("Main Camera").GetComponent<Service>().CallVideo(4);
        }
        else if (GlobalValue.VideoAppear == 0)  
        {
            StartSpinRoulette(); 
        }
    }

    public void StartSpinRoulette()
    {
        // Hidden first so the guard in OnStartSpinButtonClick rejects taps until
        // ShowButtonAnimation turns it back on.
        BackButton.gameObject.SetActive(false);
        //如果正在播放转盘结果动画的话
        if (buttonAnimationCoroutine != null)
        {
            // Stopping it keeps an earlier result sequence from raising the start button or
            // re-enabling back during this spin.
            StopCoroutine(buttonAnimationCoroutine);
        }
        //在抽完获得奖励后就隐藏“最终奖励预览”
        RewardViewBase.gameObject.SetActive(false);

        //养眼动画：让“开始转盘按键”降下去即可
        StartSpinButton.transform
            .DOLocalMoveY(-600, 0.8f)
            .SetRelative()
            .SetEase(Ease.InBack)
            .OnComplete(() => { StartSpinButton.gameObject.SetActive(false); });


        SpinRoulette();
    }

    private void SpinRoulette()
    {
        //获得结果
        float probability = UnityEngine.Random.value;
        // Picks the first reward whose slice end reaches the roll; if the probabilities sum to
        // less than the roll, nothing matches and rewards[0] is used.
        var reward = rewards.FirstOrDefault(r => (r.accumulationProb + r.probability) >= probability);
        if (reward == null) reward = rewards[0];

        //根据结果probability决定转盘停止时应该指向的角度范围
        float destAngleStart = reward.accumulationProb * 360f;
        float destAngleRange = reward.probability * 360f;

        //最终的角度
        int rounds = UnityEngine.Random.Range(12, 18);
        // The offset stays in the middle 80% of the slice (t from 0.1 to 0.9), away from its
        // dividers. Example: start 0.5 and probability 0.3 give 180° to 288°; t of 0.5 lands at
        // 234°, and 12 rounds make 4554°.
        float destAngle = (rounds * 360) + Mathf.Lerp(destAngleStart, destAngleStart + destAngleRange, (UnityEngine.Random.value * 0.8f) + 0.1f);

        //当前角度
        float angle = rouletteRotaterBase.localRotation.eulerAngles.z;

        //转盘动画1速度慢
        var arrowTween = DOTween.To(() => angle, (n) => { angle = n; rouletteRotaterBase.localRotation = Quaternion.Euler(0.0f, 0.0f, n); }, destAngle * 0.4f, 1.4f)
            .SetEase(Ease.InQuad);

        //转盘动画2
        var tween = DOTween.To(() => angle, (n) => { angle = n; rouletteRotaterBase.localRotation = Quaternion.Euler(0.0f, 0.0f, n); }, destAngle, 7f)
        .SetEase(Ease.OutExpo)
        .SetDelay(1.4f)
        .OnComplete(() => //开始播放转盘结果动画
        {
            // Kept so that a new spin can stop it.
            buttonAnimationCoroutine = StartCoroutine(ShowButtonAnimation(reward));

            //播放奖励的回调函数
            reward.action.Invoke();
        });
    }

    private IEnumerator ShowStartButtonAnimation() //等待按键出现
    {
        yield return new WaitForSeconds(0.4f);
        StartSpinButton.gameObject.SetActive(true);
        // Dropped 80 units and then tweened back up 80 relative, so it ends where it started, with
        // an OutBack overshoot.
        StartSpinButton.transform.localPosition -= Vector3.up * 80;

        StartSpinButton.transform
            .DOLocalMoveY(80, 0.8f)
            .SetRelative()
            .SetEase(Ease.OutBack);
        yield break;
    }

    private IEnumerator ShowButtonAnimation(RewardData reward)
    {
        RewardViewIcon.gameObject.SetActive(false);

        //获得的奖励显示
        RewardViewName.text = reward.subText + (!(string.IsNullOrEmpty(reward.subText)) ? " " : string.Empty) + reward.text;
        RewardViewBase.gameObject.SetActive(true);

        RewardViewIcon.sprite = reward.icon;
        RewardViewIcon.gameObject.SetActive(true);

        //生成金币
        var obj4 = Instantiate(coinsPrefab, new Vector3(originPos.position.x - 0.2f, originPos.position.y, originPos.position.z), Quaternion.Euler(0.0f, 0.0f, 0.0f), parentsPos);
        var obj3 = Instantiate(coinsPrefab, new Vector3(originPos.position.x + 0.2f, originPos.position.y, originPos.position.z), Quaternion.Euler(0.0f, 0.0f, 0.0f), parentsPos);
        var obj2 = Instantiate(coinsPrefab, new Vector3(originPos.position.x, originPos.position.y + 0.2f, originPos.position.z), Quaternion.Euler(0.0f, 0.0f, 0.0f), parentsPos);
        var obj1 = Instantiate(coinsPrefab, new Vector3(originPos.position.x, originPos.position.y - 0.2f, originPos.position.z), Quaternion.Euler(0.0f, 0.0f, 0.0f), parentsPos);

        //延迟一秒
        yield return new WaitForSeconds(1.0f);

        // Flights to targetPos are staggered from 0.9 to 1.8 s, and each coin is destroyed on
        // arrival.
        obj1.transform
            .DOMove(targetPos.position, 0.9f)
            .OnComplete(() => { Destroy(obj1); });

        obj2.transform
            .DOMove(targetPos.position, 1.3f)
            .OnComplete(() => { Destroy(obj2); });

        obj3.transform
            .DOMove(targetPos.position, 1.6f)
            .OnComplete(() => { Destroy(obj3); });

        obj4.transform
            .DOMove(targetPos.position, 1.8f)
            .OnComplete(() => { Destroy(obj4); });

        // Longer than the slowest 1.8 s flight, so all coins are gone before the view hides.
        yield return new WaitForSeconds(2.0f);

        //隐藏奖励预览，转盘的“开始”按键跟着升上来
        RewardViewBase.gameObject.SetActive(false);
        // Raises the button by the 600 units StartSpinRoulette lowered it.
        StartSpinButton.transform
            .DOLocalMoveY(600, 0.8f)
            .SetRelative()
            .SetEase(Ease.InBack);

        StartSpinButton.gameObject.SetActive(true);

        BackButton.gameObject.SetActive(true);
        buttonAnimationCoroutine = null;
        yield break;
    }

    public void RewardOfAddCoinsOne()//奖励金币1
    {
        // A missing key reads as 0; the new total is saved and shown on the object tagged MyCoins.
        int coin = PlayerPrefs.GetInt("Coin");
        coin += 100;
        PlayerPrefs.SetInt("Coin", coin);
        GameObject.FindGameObjectWithTag("MyCoins").GetComponent<Text>().text = PlayerPrefs.GetInt("Coin").ToString();
    }

    public void RewardOfAddCoinsTwo()//奖励金币2
    {
        // Same steps as above, adding 200.
        int coin = PlayerPrefs.GetInt("Coin");
        coin += 200;
        PlayerPrefs.SetInt("Coin", coin);
        GameObject.FindGameObjectWithTag("MyCoins").GetComponent<Text>().text = PlayerPrefs.GetInt("Coin").ToString();
    }

    public void RewardOfAddCoinsThree()//奖励金币3
    {
        // Same steps, adding 300.
        int coin = PlayerPrefs.GetInt("Coin");
        coin += 300;
        PlayerPrefs.SetInt("Coin", coin);
        GameObject.FindGameObjectWithTag("MyCoins").GetComponent<Text>().text = PlayerPrefs.GetInt("Coin").ToString();
    }



    [Serializable]
    public class RewardData //包含奖励信息的文本
    {
        public float probability;  //概率几率
        public string text;        //奖励文本
        public string subText;     //奖励副文本 
        public Sprite icon;        //奖励的图片
        public Color baseColor;    //转盘背景色
        public Color textColor;    //转盘字体色
        public RoulettePart PartBasePrefab;

        public UnityEvent action;
        /// <summary>
        /// Computed in Start from the earlier rewards' probabilities and not saved with the data.
        /// </summary>
        [NonSerialized] public float accumulationProb;
    }

    private void Update()
    {
        // Refreshed every frame so coinText follows any change to the stored total.
        coinText.text = PlayerPrefs.GetInt("Coin").ToString();
    }
}
