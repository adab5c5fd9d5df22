/*
 * A GTA V script adds a phone contact that, when answered, clears or lowers the player's wanted
 * level for money. The constructor registers the contact and subscribes a tick handler that
 * updates the phone every frame. The answer handler runs its checks in order: active mission,
 * cooldown, no wanted level, a random refusal at five stars, then too little money. Each refusal
 * shows a subtitle, plays an optional sound and ends the call. On success it charges 500 per star
 * and, at three or more stars, may lower the level only partly.
 */
using System;
using GTA;
using GTA.UI;
using iFruitAddon2;
using System.Media;
using System.IO;

public class LesterService : Script
{
    private CustomiFruit phone;
    private iFruitContact fixer;

    /// <summary>
    /// MinValue makes the first call always pass the cooldown check.
    /// </summary>
    private DateTime lastUseTime = DateTime.MinValue;
    /// <summary>
    /// Measured from the last full or partial removal, because refusals never set lastUseTime.
    /// </summary>
    private TimeSpan cooldown = TimeSpan.FromMinutes(2);

    private Random rng = new Random();

    public LesterService()
    {
        phone = new CustomiFruit();
        
        fixer = new iFruitContact("Fixer");
        fixer.Icon = ContactIcon.Lester;
        fixer.Answered += OnFixerAnswered;

        phone.Contacts.Add(fixer);

        this.Tick += OnTick;

        Notify("Lester's service loaded. Call the Fixer to remove your wanted level.");
        Screen.ShowHelpText("Call the ~b~Fixer~s~ to remove your wanted level.", 5000);
    }

    private void OnTick(object sender, EventArgs e)
    {
        phone.Update();
    }

    private void PlaySound(string file)
    {
        // The path is relative and the name is given without its extension, so "call_busy" becomes
        // scripts\LesterAudio\call_busy.wav.
        string path = "scripts\\LesterAudio\\" + file + ".wav";
        if (File.Exists(path))
        {
            try
            {
                SoundPlayer player = new SoundPlayer(path);
                // Any exception here is swallowed, so a bad audio file leaves the subtitle and
                // call flow unaffected.
                player.Play();
            }
            catch { }
        }
    }

    private void Say(string text, int duration)
    {
        if (Game.Language == Language.Russian)
        {
            // Only exact English sentences are replaced, and any other text stays in English. The
            // money line is matched as a prefix, so the price appended after it survives.
            text = text.Replace("I can't help you during a mission. Get out of there first.", "Я не могу помочь тебе во время задания. Сначала выберись оттуда.");
		    text = text.Replace("I'm busy. Call me back.", "Я занят. Перезвони мне.");
		    text = text.Replace("You don't have a wanted list.", "ты не в розыске.");
		    text = text.Replace("It's too hot. I can't help you now.", "Слишком жарко. Сейчас я ничем не могу вам помочь.");
		    text = text.Replace("Not enough money. Need $", "Не хватает денег. Нужна $");
		    text = text.Replace("I was able to remove only part of the noise.", "Мне удалось устранить только часть шума.");
		    text = text.Replace("The cops were temporarily blinded.", "Полицейские были ослеплены.");
        }
        
        Screen.ShowSubtitle("~b~Lester:~s~ " + text, duration);
    }

    private void Notify(string text)
    {
        if (Game.Language == Language.Russian)
        {
            text = text.Replace("Lester's service loaded. Call the Fixer to remove your wanted level.", "Сервис Лестера загружен. Позвоните в сервисную службу, чтобы удалить желаемый уровень.");
            text = text.Replace("I'm taking you off the wanted list for $", "Я снимаю тебя с розыск за $");
        }
        
        Notification.PostTicker("~b~Lester:~s~ " + text, true, true);
    }

    private void EndCallSafe()
    {
        try
        {
            phone.Close(0);
        }
        catch { }
    }

    private void OnFixerAnswered(iFruitContact contact)
    {
        if (Game.IsMissionActive)
        {
            // The pause before the reply and the wait after it bracket the subtitle, so the call
            // ends when the line disappears.
            Wait(1000);
            Say("I can't help you during a mission. Get out of there first.", 3000);
            PlaySound("call_mission");
            Wait(3000);
            EndCallSafe();
            return;
        }

        if (DateTime.Now - lastUseTime < cooldown)
        {
            Wait(1000);
            Say("I'm busy. Call me back.", 2000);
            PlaySound("call_busy");
            Wait(2000);
            EndCallSafe();
            return;
        }

        int wanted = Game.Player.Wanted.WantedLevel;

        if (wanted == 0)
        {
            Wait(1000);
            Say("You don't have a wanted list.", 2000);
            PlaySound("call_no_wanted");
            Wait(2000);
            EndCallSafe();
            return;
        }

        if (wanted == 5)
        {
            // At five stars half the calls are refused before any charge, and the cooldown is not
            // started.
            bool tooHot = rng.NextDouble() < 0.5;
            if (tooHot)
            {
                Wait(1000);
                Say("It's too hot. I can't help you now.", 2000);
                PlaySound("call_too_hot");
                Wait(2000);
                EndCallSafe();
                return;
            }
        }

        // Three stars, for example, cost 1500.
        int price = wanted * 500;
        int playerMoney = Game.Player.Money;

        if (playerMoney < price)
        {
            Wait(1000);
            Say("Not enough money. Need $" + price + ".", 2000);
            PlaySound("call_no_money");
            Wait(2000);
            EndCallSafe();
            return;
        }

        // Payment is taken before the outcome is chosen, so a partial removal still costs the full
        // price.
        Game.Player.Money = playerMoney - price;
        Notify("I'm taking you off the wanted list for $" + price + ".");

        if (wanted >= 3)
        {
            bool halfSuccess = rng.NextDouble() < 0.4;
            if (halfSuccess)
            {
                Wait(1000);

                // Next(1, 3) yields 1 or 2, so four stars become three or two. Since wanted is at
                // least 3 here, the result is at least 1.
                int removed = rng.Next(1, 3);
                int newLevel = Math.Max(0, wanted - removed);

                Game.Player.Wanted.SetWantedLevel(newLevel, false);
                Game.Player.Wanted.ApplyWantedLevelChangeNow(false);

                Say("I was able to remove only part of the noise.", 2000);
                PlaySound("call_partial");
                lastUseTime = DateTime.Now;
                Wait(2000);
                EndCallSafe();
                return;
            }
        }

        Game.Player.Wanted.SetWantedLevel(0, false);
        Game.Player.Wanted.ApplyWantedLevelChangeNow(false);

        Wait(1000);
        Say("The cops were temporarily blinded.", 2000);
        PlaySound("call_full");

        lastUseTime = DateTime.Now;
        Wait(2000);
        EndCallSafe();
    }
}
