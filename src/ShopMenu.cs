/*
 * Shows one player model from OH.oh.shop at a time under playerNode, cycling with wrap-around, and
 * lets the player buy or select it. Each Show destroys the previous preview, instantiates the new
 * one on the Player layer and sets the buy and use buttons. OnDisable destroys the preview. onBuy
 * and onUse change ownership or selection, then call Show again to refresh the buttons.
 */
using UnityEngine;

public class ShopMenu : Menu
{
    public GameObject playerNode;

    public UIButton buyButton;
    public UIButton useButton;

    GameObject current;
    int index;

    void Start()
    {
        // OnEnable already runs before Start, so Show runs twice on first activation; the second
        // call destroys the first preview.
        OnEnable();
    }

    void OnEnable()
    {
        Show(OH.oh.playerModel);
    }

    void Update()
    {

    }

    void OnDisable()
    {
        Destroy(current);
    }

    public void onLeft()
    {
        Show(index - 1);
    }

    public void onRight()
    {
        Show(index + 1);
    }

    void Show(int index)
    {
        // Wraps by one step, enough for onLeft and onRight. With 4 models, -1 becomes 3 and 4
        // becomes 0. The shop must not be empty.
        if (index < 0) index = OH.oh.shop.Length-1;
        if (index >= OH.oh.shop.Length) index = 0;

        if (current) Destroy(current);
        
        this.index = index;
        current = (GameObject)Instantiate(OH.oh.shop[index].model, Vector3.zero, Quaternion.identity);
        current.transform.parent = playerNode.transform;
        current.transform.localPosition = Vector3.zero;
        current.transform.localRotation = Quaternion.identity;
        NGUITools.SetLayer(current, LayerMask.NameToLayer("Player"));

        bool hasModel = OH.oh.HaveModel(index);
        bool showBuy = !hasModel;

        // The model in use shows neither button: it is owned, so there is no buy, and use is
        // hidden.
        if (OH.oh.playerModel == index) hasModel = false;

        useButton.gameObject.SetActive(hasModel);
        buyButton.gameObject.SetActive(showBuy);

        if (showBuy)
        {
            buyButton.GetComponentInChildren<UILabel>().text = OH.oh.shop[index].price.ToString();
        }
    }

    public void onBuy()
    {
        // With too little money the bank screen opens and nothing is bought.
        if (OH.oh.money < OH.oh.shop[index].price)
        {
            GameUI.ui.onBank();
            return;
        }

        OH.oh.money -= OH.oh.shop[index].price;
        OH.oh.BuyModel(index);
        GameUI.ui.refresh();

        Show(index);
    }

    public void onUse()
    {
        OH.oh.playerModel = index;

        Show(index);
    }
}
