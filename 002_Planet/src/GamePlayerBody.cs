/*
 * A player body bound to the PlayerModel prefab, exposing as ToolEndPoint the transform at the
 * Specify path below the model's weapon.
 */
using Zenjector;
using Zenjector.Impl;
using Zenjector.Module;
using Zenject;
using Zenjector.Interface;
using UnityEngine;

public class GamePlayerBody : PlayerBody
{
    public GamePlayerBody(
        [Resource("Prefabs/Entity/PlayerModel", ScenePath = "Player")]
        TestableGameObject obj) : base(obj) {}

    [Specify("model/spin/body_spinner/arm_top_r/arm_mid_r/arm_r/Weapon/EndPoint")]
    private Transform _toolEndPoint;
    public override Transform ToolEndPoint
    {
        get { return _toolEndPoint; }
    }
}
