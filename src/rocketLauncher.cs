using UnityEngine;
using System;

public class rocketLauncher : AbstractGuns
{
    /// <summary>
    /// Время паузы
    /// </summary>
    public float TimePause = 2;

    /// <summary>
    /// A RocketShot must exist among the children, or Update fails.
    /// </summary>
    RocketShot rocket;

    protected override void Start()
    {
        base.Start();

        //ищем объект с ракетой
        rocket = GetComponentInChildren<RocketShot>();
    }

    /// <summary>
    /// Clearing iAmOnFire makes each shot start only one pause. During the pause the barrel holds
    /// its aim, because it only returns to rest when target is null.
    /// </summary>
    protected override void Update()
    {
        base.Update();
        //если ракета загорелась
        if (rocket.iAmOnFire)
        {
            //вырубает двигатели ракеты
            rocket.iAmOnFire = false;
            //и начинает пауза
            searchForTarget = false;
            //выжидание
            Invoke("searchAgain", TimePause);
        }
    }

    /// <summary>
    /// Дает разрешение ткь поиск цели в аббстракном ганс
    /// </summary>
    void searchAgain()
    {
        // Called by name through Invoke, after TimePause seconds.
        searchForTarget = true;
    }

    public override void ShouldDie(float timer, int choosen, Type type)
    {
        base.ShouldDie(timer, choosen, GetType());
    }
}
