using UnityEngine;

/// <summary>
/// Portrait and speaker ids. The parsers cast ints to this enum, so the values run from 0 without
/// gaps, and every name matches a row of the portrait data.
/// </summary>
public enum CharacterNames {
	None = 0,
	Ryuu,
	Luna,
	Stacie,
	Lily,
	Nikki,
	Joey,
	Store_Lady,
	Elf_Archer,
	Veteran_Elf_Archer,
	Master_Elf_Archer,
	Elf_Warrior,
	Veteran_Elf_Warrior,
	Master_Elf_Warrior,
	Elf_Fairy,
	Veteran_Elf_Fairy,
	Master_Elf_Fairy,
	Elf_Guardian,
	Rebellion_Guard_M,
	Rebellion_Guard_F,
	Demon_Ryuu,
	Demon_Luna,
	Pandemonium_King,
	Pandemonium_King_2,
	Pandemonium_Guard_M,
	Pandemonium_Guard_F,
	Fire_Fox,
	Veteran_Fire_Fox,
	Master_Fire_Fox,
	Fire_Wolf,
	Veteran_Fire_Wolf,
	Master_Fire_Wolf,
	Fire_Cat,
	Veteran_Fire_Cat,
	Master_Fire_Cat,
	Fire_Guardian,
	Fire_Guardian_Pet,
	Mini_Blue_Elf,
	Mini_Red_Elf,
	King_Right_Hand,
	King_Left_Hand
}
