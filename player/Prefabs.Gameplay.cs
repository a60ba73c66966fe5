// Part of the prefab table (Prefabs.cs): level waves, bosses and the gameplay pools' prefabs.
// A campaign level "Level{n}" is its LevelManager with the level's number and wave count; its
// waves "Level{n}-{w}" are a row of enemies that fly in, fire once and then sweep side to side,
// and the last wave is the level's boss, which swings and fires from the far end of its swing.
// From level 2 on, each row has a gunner in the middle that fires straight down at its arrival.
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>The builder for a gameplay prefab path, null when the path is not one.</summary>
    static Action<GameObject> Gameplay(string path)
    {
        switch (path)
        {
            case "BullPlayer": return BullPlayer;
            case "BullEnemy": return BullEnemy;
            case "Bonus": return Bonus;
            case "Explosion":
            case "EffHitBull7":
            case "EffHitBull8":
            case "EffHitBull10":
            case "EffBossHit": return go => go.AddComponent<ParticleSystem>();
            case "DataBossCampaign/LevelBossTutorial": return go => BossWave(go, 300f, true);
        }
        Match m = Regex.Match(path, @"^LevelTutorial-(\d+)$");
        if (m.Success) return go => Row(go, 0);
        m = Regex.Match(path, @"^DataBossCampaign/LevelBoss(\d+)-(\d+)$");
        if (m.Success) return go => BossWave(go, 150f * Number(m, 1) * Number(m, 2), true);
        m = Regex.Match(path, @"^Level(\d+)$");
        if (m.Success) return go => Level(go, Number(m, 1));
        m = Regex.Match(path, @"^Level(\d+)-(\d+)$");
        if (m.Success) return go => Wave(go, Number(m, 1), Number(m, 2));
        return BossMulti(path) ?? EventPrefab(path);
    }

    static int Number(Match m, int group)
    {
        return int.Parse(m.Groups[group].Value);
    }

    /// <summary>Waves of a campaign level: 6 on level 1, one more a level up to 10 (level 4 has 9).</summary>
    static int Waves(int level)
    {
        return Math.Min(10, level + 5);
    }

    static void Level(GameObject go, int level)
    {
        LevelManager manager = go.AddComponent<LevelManager>();
        manager.level = level;
        manager.waveLength = Waves(level);
        manager.titleWave = Scenes.TitleWave(go.transform);
    }

    static void Wave(GameObject go, int level, int wave)
    {
        if (wave < Waves(level)) Row(go, level);
        // Levels between boss levels end with a small boss: no boss bar, no crystal.
        else BossWave(go, 150f * level, level % 4 == 0);
    }

    /// <summary>Four enemies fly in to a row, each fires once from its place, then the row sweeps.</summary>
    static void Row(GameObject go, int level)
    {
        go.AddComponent<SpawnEnemy>();
        go.AddComponent<ConfigEndless>();
        MoveWave move = go.AddComponent<MoveWave>();
        move.moveX = true;
        move.min = -2f;
        move.max = 2f;
        move.speed = 2f;
        move.delayTime = 2f;
        float[] xs = { -1.8f, -0.6f, 0.6f, 1.8f };
        for (int i = 0; i < xs.Length; i++)
        {
            Enemy enemy = Fly(NewEnemy(go, "enemy" + i, 20f + 10f * level, 0.8f), new Vector3(xs[i], 3f, 0f), 1.5f, 0.3f * i);
            enemy.delayStartFire = 0.2f;
        }
        if (level >= 2)
        {
            Enemy gunner = Fly(NewEnemy(go, "gunner", 150f, 0.8f), new Vector3(0f, 4f, 0f), 0.8f, 0f);
            gunner.delayStartFire = 0f;
        }
    }

    /// <summary>An enemy that flies down from above the screen to its place and fires once there.</summary>
    static Enemy Fly(Enemy enemy, Vector3 place, float duration, float delay)
    {
        EnemyFly fly = enemy.gameObject.AddComponent<EnemyFly>();
        fly.paths = new[] { new Vector3(place.x, 7f, 0f), place };
        fly.durationMove = duration;
        fly.delayTimeStart = delay;
        enemy.transform.localPosition = fly.paths[0];
        enemy.isFire = true;
        enemy.speedBullet = 4f;
        return enemy;
    }

    /// <summary>
    /// A boss that comes down to its start point, then swings between x 0 and 2.4 (2 s down, 3 s
    /// out, then 6 s a leg) and fires every 12 s from 5 s on: at the far end of its swing.
    /// </summary>
    static void BossWave(GameObject go, float hp, bool boss)
    {
        go.AddComponent<SpawnEnemy>();
        go.AddComponent<ConfigEndless>();
        Transform start = new GameObject("startPoint").transform;
        start.SetParent(go.transform, false);
        start.localPosition = new Vector3(1.2f, 2.5f, 0f);
        Enemy enemy = NewEnemy(go, "boss", hp, 1.6f);
        enemy.transform.localPosition = new Vector3(1.2f, 7f, 0f);
        enemy.boss = boss;
        enemy.isFire = true;
        enemy.isLoop = true;
        enemy.timeLoop = 12f;
        enemy.delayStartFire = 5f;
        enemy.speedBullet = 4f;
        BossMove move = enemy.gameObject.AddComponent<BossMove>();
        move.startPoint = start;
        move.speed = 2f;
        move.coutMove = 1.2f;
        if (boss)
        {
            enemy.gameObject.AddComponent<UbhSpaceship>().explosionPrefab = Resources.Prefab("Explosion");
            enemy.hpBoss = Scenes.Child<SpriteRenderer>(enemy, "hpBoss").gameObject;
            Boss120Controller big = enemy.gameObject.AddComponent<Boss120Controller>();
            big.enemy = enemy;
            big.bossTrans = enemy.transform;
            enemy.gameObject.AddComponent<BossCampain>();
        }
    }

    /// <summary>An enemy (tagged and layered as the ship's shots and bullets look for it) with its body and look.</summary>
    static Enemy NewEnemy(GameObject wave, string name, float hp, float size)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(wave.transform, false);
        go.tag = "Ebull";
        go.layer = LayerMask.NameToLayer("Enemy");
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(size, size);
        Transform body = Scenes.Child<Transform>(go.transform, "body");
        Scenes.Child<SpriteRenderer>(body, "look").gameObject.AddComponent<ImageChange>().listSprite = Scenes.Sprites(name, 1);
        Enemy enemy = go.AddComponent<Enemy>();
        enemy.hp = hp;
        enemy.dropBonus = true;
        enemy.percentBonus = 30;
        enemy.pointForDie = 10;
        enemy.objShield = Scenes.Child<Transform>(go.transform, "shield").gameObject;
        enemy.objShield.SetActive(false);
        return enemy;
    }

    /// <summary>The ship's shot: a look per bullet type and a collider per shot shape, switched on by setBull.</summary>
    static void BullPlayer(GameObject go)
    {
        go.tag = "bull";
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        BulletController bullet = go.AddComponent<BulletController>();
        bullet.imageBull = Scenes.Sprites("bullet", 57);
        bullet.coll = new Collider2D[15];
        for (int i = 0; i < bullet.coll.Length; i++)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(0.2f, 0.4f);
            box.enabled = false;
            bullet.coll[i] = box;
        }
        bullet.fxSkill10 = Scenes.Child<ParticleSystem>(go.transform, "fxSkill10").gameObject;
        bullet.fxSkill10.SetActive(false);
        bullet.maskCheck = 1 << LayerMask.NameToLayer("Enemy");
    }

    static void BullEnemy(GameObject go)
    {
        go.tag = "Ebull";
        go.AddComponent<SpriteRenderer>();
        CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
        circle.isTrigger = true;
        circle.radius = 0.1f;
        go.AddComponent<EBull>();
    }

    /// <summary>A falling pickup: a look per ship (0-9), the bullet item (10) and the super item (11).</summary>
    static void Bonus(GameObject go)
    {
        go.AddComponent<SpriteRenderer>();
        CircleCollider2D circle = go.AddComponent<CircleCollider2D>();
        circle.isTrigger = true;
        circle.radius = 0.3f;
        BonusController bonus = go.AddComponent<BonusController>();
        bonus.sprites = Scenes.Sprites("bonus", 12);
        bonus.speed = 2f;
    }
}
