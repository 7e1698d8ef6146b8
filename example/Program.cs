/*
 * Drives one scripted run from the menus into Level1, then walks, jumps, collects bones, fires,
 * takes a spit, heals and wins, printing the game's state after each step through Say. Script
 * calls only change state or ask for a load. Scenes.Run then steps the frames that send Start and
 * Update, resume coroutines and swap scenes, so every read comes after a Run.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

// Does Unity's part for one play: loads the scenes the scripts ask for, runs frames and sends the
// contacts that its physics would, as a user plays; each line prints what the scripts left.
Scenes.Load("Ante-Menu");
Say("start");
// The load this asks for only happens during the frames Run steps, and the new layout builds a
// fresh menu object, which is why Scenes.menu is looked up again afterwards.
Scenes.menu.GetComponent<Menu>().AntiMenuJogar();
Scenes.Run(0.1f);
Say("AntiMenuJogar");
Scenes.menu.GetComponent<Menu>().MenuJogar();
Scenes.Run(0.1f);
Say("MenuJogar: saved coins '" + Scenes.data.GetComponent<Data>().valor.text + "'");
Scenes.menu.GetComponent<Menu>().Level1();
Scenes.Run(0.1f);
var gamePlay = Scenes.gameplay.GetComponent<GamePlay>();
var player = Scenes.player.GetComponent<Player>();
Say("Level1: bones " + gamePlay.TxtOssos.text + ", health " + gamePlay.TxtVida.text);

gamePlay.TocarFrente();
Scenes.Run(1f);
gamePlay.LargarFrente();
Scenes.Run(0.1f);
Say("walked to x " + Scenes.player.transform.position.x.ToString("0.00"));
gamePlay.Pular();
Say("jump: up speed " + Scenes.player.GetComponent<Rigidbody2D>().velocity.y);
Scenes.Run(0.5f);

// Take(5) touches the bones at x 1 to 5; five is the count that brings the first weapon.
foreach (var osso in Scenes.ossos.Take(5))
    Scenes.Touch(Scenes.player, osso);
Scenes.Run(0.1f);
Say("took 5 bones: bones " + gamePlay.TxtOssos.text + ", active weapons " +
    string.Join(" ", player.Armas.Where(a => a.modelo.activeSelf).Select(a => a.nome)));

gamePlay.Atirar();
Scenes.Run(0.3f);
// GUI.boxes holds only what the latest frame drew, because each frame clears the list before
// OnGUI.
Say("fired: cart health bar " + GUI.boxes[1].width);
Scenes.Touch(GameObject.FindGameObjectWithTag("Bala"), Scenes.cart);
Scenes.Run(0.1f);
Say("bullet hit the cart: cart health bar " + GUI.boxes[1].width);

Scenes.Touch(Scenes.visao, Scenes.player);
Scenes.Run(0.5f);
Scenes.Touch(GameObject.FindGameObjectWithTag("Bala"), Scenes.player);
Scenes.Run(0.1f);
Say("the cat spat: health " + gamePlay.TxtVida.text);
Scenes.Touch(Scenes.player, Scenes.vida);
Scenes.Run(0.1f);
Say("took the Vida: health " + gamePlay.TxtVida.text);

Scenes.Touch(Scenes.player, Scenes.vencer);
Scenes.Run(0.1f);
Say("won: saved coins " + Scenes.data.GetComponent<Data>().valor.text + ", ads shown " + Advertisement.shown);

// The level name changes only at the end of a frame that finishes a load, so it tells which scene
// the line was printed in.
static void Say(string what) => Console.WriteLine("[" + Application.loadedLevelName + "] " + what);
