using System;

public class HitEventArgs : EventArgs
{
    public HitEventArgs(AttackDefinition attack, HitResult result)
    {
        this.Attack = attack;
        this.Result = result;
        this.FiltredDamage = attack.damage;
    }

    public AttackDefinition Attack { get; set; }

    public HitResult Result { get; set; }

    // The attack's damage, as the combat filters leave it
    public float FiltredDamage { get; set; }
}
