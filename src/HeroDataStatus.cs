/*
 * Extends HeroDataBase with a field named jsonString_Personal and nineteen gear id strings
 * (indices 0 to 15 plus K0 to K2). All of them are held as the anti-cheat library's
 * ObscuredString, so the values are kept obscured in memory instead of as plain strings.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class HeroDataStatus : HeroDataBase
{
	public ObscuredString jsonString_Personal;

	public ObscuredString userGear_CurrentId_0;
	public ObscuredString userGear_CurrentId_1;
	public ObscuredString userGear_CurrentId_2;

	public ObscuredString userGear_CurrentId_3;
	public ObscuredString userGear_CurrentId_4;
	public ObscuredString userGear_CurrentId_5;

	public ObscuredString userGear_CurrentId_6;
	public ObscuredString userGear_CurrentId_7;
	public ObscuredString userGear_CurrentId_8;


	public ObscuredString userGear_CurrentId_9;
	public ObscuredString userGear_CurrentId_10;


	public ObscuredString userGear_CurrentId_11;
	public ObscuredString userGear_CurrentId_12;


	public ObscuredString userGear_CurrentId_13;
	public ObscuredString userGear_CurrentId_14;
	public ObscuredString userGear_CurrentId_15;

	public ObscuredString userGear_CurrentId_K0;
	public ObscuredString userGear_CurrentId_K1;
	public ObscuredString userGear_CurrentId_K2;
}
