/*
 * Sells ammo for the player's current weapon in exchange for gold. SetCheck raises a flag, and the
 * next Update reads the current weapon name, maps it to an ammo unit type, an amount and a price,
 * and then walks the scene inventory's unit banks. For each bank whose unit name matches, it
 * charges the price, refreshes the coin text, plays a sound and gives the units. The flag is then
 * cleared, so each SetCheck makes at most one purchase per matching bank.
 */
using UnityEngine;
using UnityEngine.UI;

public class ammoAddScript : vp_Component {

    public GameObject playerPreference;
    public Text coins;
    public AudioClip coinSound;

    private playerPreferenceManagerScript preferenceManager;
    private vp_PlayerInventory m_Inventory;
    private vp_Inventory theInventory;
    public bool check;

    protected vp_FPPlayerEventHandler m_FPPlayer = null;

    // Use this for initialization
    void Awake () {
        m_Inventory = GetComponentInChildren<vp_PlayerInventory>();
        // Takes the first vp_Inventory found in the scene to search its unit banks, while units
        // are given through the child vp_PlayerInventory.
        theInventory = (vp_Inventory)FindObjectOfType(typeof(vp_Inventory));
        preferenceManager = playerPreference.GetComponent<playerPreferenceManagerScript>();
        coins.text = "" + preferenceManager.GetTotalGolds();
    }

    public vp_FPPlayerEventHandler FPPlayer
    {
        get
        {
            // The handler is looked up lazily from the root. Update reads the m_FPPlayer field
            // directly, so it relies on OnEnable having filled that field through this property.
            if (m_FPPlayer == null)
                m_FPPlayer = transform.root.GetComponentInChildren<vp_FPPlayerEventHandler>();
            return m_FPPlayer;
        }
    }
    protected override void OnEnable()
    {
        if (FPPlayer != null)
            FPPlayer.Register(this);
    }
    protected override void OnDisable()
    {
        if (FPPlayer != null)
            FPPlayer.Unregister(this);
    }

    public void SetCheck()
    {
        check = true;
    }

    // Update is called once per frame
    void Update () {
        if (check)
        {
            int tGunCount = 0;
            string tGunType = null;
            // A weapon not listed below leaves tGunType null, so no bank matches and nothing is
            // bought, and this default price goes unused.
            int tAmmoPrice = 10;

            string tWeaponName = m_FPPlayer.CurrentWeaponName.Get();

            //pistol + 10
            if (tWeaponName == "1Pistol")
            {
                tGunType = "Bullet"; tGunCount = 10;
                tAmmoPrice = 2;
            }
            //assaultRifleFPS + 10
            else if (tWeaponName == "2MachieGun" || tWeaponName == "2AssaultRifle" || tWeaponName == "2AK47")
            {
                tGunType = "MachinegunBullet"; tGunCount = 10;
                tAmmoPrice = 3;
            }
            //shotgun + 6
            else if (tWeaponName == "3Shotgun")
            {
                tGunType = "ShotgunShell"; tGunCount = 6;
                tAmmoPrice = 4;
            }
            //Grenade +1
            else if (tWeaponName == "4GrenadeThrow")
            {
                tGunType = "Grenade"; tGunCount = 1;
                tAmmoPrice = 6;
            }

            for (int i = 0; i < theInventory.InternalUnitBanks.Count; i++)
            {
                // Gold must be strictly greater than the price. With a price of 3, 3 gold buys
                // nothing and 4 gold buys.
                if (theInventory.InternalUnitBanks[i].UnitType.name == tGunType && preferenceManager.GetTotalGolds() > tAmmoPrice)
                {
                    // The price is passed negated, and the coin text is then read back from the
                    // manager rather than computed here.
                    preferenceManager.SetTotalGolds(-tAmmoPrice);
                    coins.text = "" + preferenceManager.GetTotalGolds();

                    GetComponent<AudioSource>().PlayOneShot(coinSound);
                    m_Inventory.TryGiveUnits(theInventory.InternalUnitBanks[i], tGunCount);
                }
            }

            check = false;
        }
    }
}
