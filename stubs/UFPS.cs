// Stand-in for UFPS, the first-person kit (the vp_ classes): the members that the game's scripts
// call, plus a way for the example to set the weapon the player holds.
using System.Collections.Generic;
using UnityEngine;

public class vp_Component : MonoBehaviour
{
    protected virtual void OnEnable() { }
    protected virtual void OnDisable() { }
}

public class vp_DamageInfo
{
    public float Damage;
    public Transform Source;

    public vp_DamageInfo(float damage, Transform source)
    {
        Damage = damage;
        Source = source;
    }
}

// Health falls with each Damage and Die is called when it reaches 0.
public class vp_DamageHandler : MonoBehaviour
{
    public float MaxHealth = 1f;
    public float CurrentHealth;
    public Transform Source;
    public Transform OriginalSource;

    protected virtual void Awake()
    {
        CurrentHealth = MaxHealth;
    }

    public virtual void Damage(float damage)
    {
        if (CurrentHealth <= 0f)
            return;
        CurrentHealth -= damage;
        if (CurrentHealth <= 0f)
            Die();
    }

    public virtual void Damage(vp_DamageInfo damageInfo)
    {
        Source = damageInfo.Source;
        Damage(damageInfo.Damage);
    }

    /// <summary>
    /// Here dying only logs a line. The UFPS handler also deactivates the object and spawns its
    /// death effects.
    /// </summary>
    public virtual void Die()
    {
        Debug.Log(name + " dies");
    }

    public virtual void DieBySource(Transform source)
    {
        OriginalSource = Source = source;
        Die();
    }
}

public class vp_FPPlayerDamageHandler : vp_DamageHandler { }

public class vp_SurfaceIdentifier : MonoBehaviour { }

public class vp_FPInput : MonoBehaviour { }

public class vp_UnitType : Object
{
    public vp_UnitType(string name) { this.name = name; }
}

public class vp_UnitBankInstance
{
    public vp_UnitType UnitType;
    public int Count;

    public vp_UnitBankInstance(vp_UnitType unitType) { UnitType = unitType; }
}

public class vp_Inventory : MonoBehaviour
{
    public List<vp_UnitBankInstance> InternalUnitBanks = new List<vp_UnitBankInstance>();
}

public class vp_PlayerInventory : vp_Inventory
{
    /// <summary>
    /// Units are added without any capacity limit, unlike UFPS inventories.
    /// </summary>
    public bool TryGiveUnits(vp_UnitBankInstance bank, int amount)
    {
        if (bank == null)
            return false;
        bank.Count += amount;
        return true;
    }
}

public class vp_Value<V>
{
    V value;

    public V Get() { return value; }
    public void Set(V newValue) { value = newValue; }
}

public class vp_FPPlayerEventHandler : MonoBehaviour
{
    readonly List<object> registered = new List<object>();

    public vp_Value<string> CurrentWeaponName = new vp_Value<string>();

    public void Register(object target) { registered.Add(target); }
    public void Unregister(object target) { registered.Remove(target); }
}
