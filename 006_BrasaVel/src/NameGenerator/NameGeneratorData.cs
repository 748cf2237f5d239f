using System;

namespace BrasaVel.NameGenerator
{
	//*********************************
	//This class contains all the wordbanks, last names etc.
	//*********************************
	public class NameGeneratorData
	{
		/// <summary>
		/// The four word lists below are filled together by SetUpArrays on first use, so a null
		/// check on any one of them stands for all four.
		/// </summary>
		static internal string[] FemaleNames;
		static internal string[] Adjectives;
		static internal string[] Nouns;
		static internal string[] MaleNames;
		
		/// <summary>
		/// Kept apart from the other lists and filled only by SetUpClanName, so callers that never
		/// make clan names never build it.
		/// </summary>
		static internal string[] PluralNouns;
		
		//***************************
		//Sets up the basic word lists
		private static void SetUpArrays(){
			//Just adding some extra names 
			//incase you want to use them
			MaleNames = new string[]{
			"James","John","Arne","Ulf",
			"Chiny","Sonic","Mario","Thor","Vikar",
			"Ketilbiorn", "Hreidar", "Modolf", "Harald", 
			"Eirik", "Arne", "Olav", "Sigurd", "Yngve", "Olaf", "Kolbjorn", "Asgot", "Aslak",
			"Ivar", "Aegir", "Asvald", "Alf", "Alvis", "Alfrothul", "Asbjorn", "Baug", "Bjornolf", 
			"Bjorn", "Brian", "Davin", "Egil", "Eldgrim", "Eskil", "Finn", "Garrett", "Geirleif", 
			"Gunnolf", "Hoskuld", "Hrosskel", "Hafnar", "Kari", "Kjartan", "Norbert", "Oleif",  
			"Oliver", "Oscar", "Rognvald", "Sigmund", "Sveyn", "Thorin", "Thorstein", "Tryggr", 
			"Ugbjorn", "Wybjorn", "Mason", "Michael", "Daniel", "Jacob", "William", "Alexander", "Ben",
			"Aiden", "Jayden", "Gabriel", "Luke", "Henry", "Owen", "Ryan", "Jack", "Isaac", "Robert", 
			"Tyler", "Jason", "Max", "Carlos",
			//and i added a few more
			"Ezra", "Gandalf", "Fritjof", "Jerrik", "Loki", "Odin", "Randolph", "Tyr",
			"Bjarni", "Brynjar", "Asterix", "Halgirr", "Ragna", "Magnus", "Bari", "Batar", "Bartimus",
			"Guthki", "Alfrad", "Bekan", "Blane", "Bodir", "Korvin", "Knorr", "Ivan", "Ivarr", "Johan",
			"Mathias", "Sam", "Paula", "Leon", "Ivan"
			};
			
			FemaleNames = new string[]{
				"Lemon","Jacquelyn","Michelle","Froggy","Shuyun","Cindy",
				"Astrid", "Freydis", "Lydia", "Gunhild", 
				"Ingrid", "Ragnhild", "Thora", "Eir", "Brynhildr", "Reginleif", "Sigrdrifa", "Emma", "Olivia", 
				"Isabella", "Ava", "Charlotte", "Sofia", "Amelia", "Ella", "Lily", "Scarlett", "Violet", "Bella", 
				"Mila", "Brianna", "Ruby", "Kayla", "Geirskogul", "Geiravor", "Herja", "Kara", "Hlokk", "Sanngrior",
				"Herfjotur", "Hrist", "Valkryja", "Skaga", "Svanhvit", "Alfhildr", "Arnbjorg", "Angrboda", "Freyja",
				"Hildr", "Astrid", "Kelda", "Sigfridr", "Tyra", "Agadra", "Arja", "Alvilda", "Erika", "Gunhild",
				"Hertha", "Oydis", "Sylvi", "Siri", "Thyra", "Thora", "Tordis", "Toril", "Ylva", "Dora", "Adnul",
				"Adena", "Marga", "Thia", "Valda", "Fiona", "Cassie", "Dolja", "Agetha", "Kali", "Kria", "Katja", "Erietta", 
				"Jana", "Fridda", "Gisla", "Nafni", "Valka", "Sonja", "Sonya", "Helga", "Brosa", "Eyja", "Olli", "Luna",
				"Alith", "Andrea", "Brielle", "Enyo", "Grizel", "Annora", "Anika", "Nora", "Maeve", "Kaira", "Amara"
			};
			
			//Nouns which can be used for a variety of things
			Nouns = new string[]{
				"Peace","Rain","Spirit","Master","Furball",
				"Dog","Guitar","Viking","Pirate","Dragon","Warrior","Shaman",
				"Witch","Fairy","Elf","Wolf","Melon","Farmer","Lock","Sludge",
				"Feast","Beast","Horror","Buzzo",
				"Criminal","Snake","Man","Boy","Fish","Robot","Bard","Valkyrie",
				"Owl","Lord","Ruler","Boss","Sword","Bow","Protector","Shield",
				"Arrow","Axe","Cat","Wind","Paladin","Merchant","Crusader","Explorer",
				"Professor","Oak","Researcher","Blade","Twilight","Redshirtguy",
				"Wind",
				//Mostly Swedish surnames, Becouse that's where we are based :=)
				"Alvarsson","Bjarnesen","Bjornsson","Ericsson",
				"Hansson","Skywalker","Holmstrom","Lofgren",
				"Nordskov","Patriksson","Skovgaard","Stendahl",
				"Seeker",
				"Porkribs","Water","River","Zepelin",
				"Kolsrud","Gustavson","Rosenkranz","Hjelmstad","Skau",
				"Gladd",
				"Thotenson",
				
				"Storm",
				
				"Adventurer","King","Flower","Crown",
				"Rock","Cockroach","Wanderer","Fortuneteller","Knight",
				"Warlord","Hero","Samurai","Summoner","Necromancer","Rogue",
				"Assassin","Ninja","Shadow","Moon","Sun","Scout",
				"Cleric","Priest","Monk","Ice","Fire","Templar","Ranger",
				"Beastmaster","Alchemist","Dwarf","Troll","Berg","Haugen",
				"Snorradottir","Thomasson","Baker",
				
				"Fox","Bear","Hunter","Barkeep","Bartender","Warbringer","Champion",
				"Traitor","Captain",
				
				"Bearclaw","Wolfpelt","Quickstep","Elder","Bully",
				"Acolyte","Blacksmith","Frostblade",
				"Gildenhart","Pillow",
				
				"Sharpshooter","Blackbeard","Whitebeard","Beard","Nose","Monster",
				
				"Nightstalker",
				
				"Rose","Frost","Brewerson","Sailor","Brittlebones",
				"Oakken","Guard","Brawler","Raven","Storyteller","Caveborn",
				"Thunderfist","Sthairson","Liefdottir","Hawk","Eye","Warcry","Firefly",
				"Night","Stars","Whitefur","Grizzlebeard","Thief",
				
				"Barnard","FireFist","Pudge","Skydancer","Sunshine",
				"Bloodaxe","Doombringer","Defender","Longsword","Glory",
				"Sky","Oracle","Epictales","Longbeard","Jewel","Gemstone",
				"Panda","Talon","Tail","Bunny","Tiger","Cloud",
				
				"Rustysword","Face","Light","Crafter","Frownface",
				"Bolt","Egg","Panther","Cyclone","Forest","Winter",
				"Autumn","Spring","Summer","Lettuce","Witch","Copper",
				
				"Tortellini","Poison","Ghost","Ocean","Band","Hacksaw",
				"Power","Nature","Player","Lake","Leader","Girl",
				
				"Lady","Villager","Breath",
				
				"Chocolate","Youth",
				"Metal"
			};
			
			//Some adjectives
			Adjectives = new string[]{
				"Crouching","Red","Vicious",
				"Cheating","Angry","Happy","Violent","Sad","Funny",
				"Enchanted","Adorable","Amazing","Ancient","Angelic","Anxious","Artistic",
				"Attractive","Awesome","Awkward","Awful","Bad","Big","Beautiful","Bitter",
				"Black","Blind","Blue","Bold","Brave","Bright","Brilliant","Broken","Bubbly",
				"Buoyant","Calm","Careful","Cautious","Charming","Cheap","Cheerful","Chubby",
				"Clean","Clever","Cooked","Content","Cool","Corny","Corrupt","Crazy","Creepy",
				"Crooked","Cuddly","Dangerous","Daring","Dark","Deadly","Devoted","Dirty","Dishonest",
				"Dizzy","Dopey","Elegant","Energetic","Enraged","Evil","Excited","Expert","Fabulous",
				"Famous","Fancy","Fantastic","Fast","Fat","Fatal","Fearless","Fickle","Filthy",
				"Fine","Flawless","Flashy","Fluffy","Free","Foolish","Friendly","Frizzy","Frozen",
				"Fuzzy","General","Generous","Gentle","Genuine","Giant","Gifted","Glamorous",
				"Glum","Gloomy","Good","Gorgeous","Graceful","Grand","Gray","Great","Greedy",
				"Grim","Gross","Grotesque","Grubby","Grumpy","Guilty","Gullible","Hairy","Half",
				"Handsome","Harmful","Harmless","Harsh","Hateful","Heavenly","Helpful","Hideous",
				"High","Homely","Honest","Honoured","Horrible","Hopeful","Hot","Holy","Huge",
				"Humble","Hungry","Husky","Icy","Idolized","Imaginary","Impolite","Impressive","Incredible",
				"Infamous","Innocent","Insecure","Intelligent","Interesting","Irresponsible",
				"Irritating","Itchy","Jaded","Jealous","Jolly","Joyful","Kind","Klutzy","Knobby",
				"Large","Last","Lawful","Lazy","Lively","Lonely","Lost","Loud","Lovable","Lovely","Loyal",
				"Lucky","Mad","Magnificient","Majestic","Masculine","Mature","Mega","Mean","Meek","Mellow","Merry",
				"Messy","Metallic","Miserable","Muddy","Muffled","Mysterious","Naive","Nasty",
				"Natural","Naughty","Neat","Negative","Nervous","Nice","Nimble","Noisy","Normal",
				"Nutty","Obedient","Obese","Odd","Offensive","Old","Optimal","Ordinary","Outgoing",
				"Outrageous","Outstanding","Pale","Pink","Passionate","Peaceful","Perfect","Perky",
				"Petty","Plain","Playful","Pleasant","Polite","Poor","Popular","Posh","Positive",
				"Powerful","Pretty","Proper","Punctual","Pungent","Pure","Purple","Quicky","Questionable","Quiet","Quirky",
				"Radiant","Rash","Rapid","Reckless","Reasonable","Reliable","Remarkable",
				"Respectful","Responsible","Repulsive","Rich","Rotten","Rough","Round","Rowdy",
				"Royal","Robotic","Rude","Salty","Sarcastic","Scary","Scrawny","Selfish","Serene",
				"Serious","Shabby","Shady","Shallow","Shameless","Shiny","Shoddy","Short","Shy",
				"Silent","Silly","Silver","Simple","Single","Skinny","Sleepy","Slow","Small",
				"Smart","Smooth","Smug","Sneaky","Sociable","Sophisticated","Sorrowful","Sour",
				"Spectacular","Speedy","Spicy","Spirited","Splendid","Square",
				"Stale","Stingy","Strange","Strict","Striking","Strong","Stunning",
				"Stupid","Stylish","Super","Superb","Superior","Surprised","Suspicious","Sweaty",
				"Sweet","Swift","Sympathetic","Tall","Talkative","Tame","Tattered","Tense",
				"Terrible","Terrific","Thirsty","Thrifty","Tidy","Tiny","Tired","Tragic",
				"Trained","Tricky","Troubled","Trustworthy","Trusty",
				"Tubby","Turbo","Ugly","Ultimate","Unfit","Unhappy","Unfortunate","Unique",
				"Unkempt","Unlucky","Upset","Vague","Vain","Vengeful","Victorious","Vigilant",
				"Violet","Villainous","Virtual","Warm","Warped","Wealthy","Weak","Weary",
				"Weird","Whimsical","White","Wicked","Wide","Wild","Winged",
				"Wise","Witty","Wonderful","Worldly","Worried","Worthy","Wrathful",
				"Wretched","Wrong","Yellow","Young","Zealous"
				};
		}
		
		//**********************
		//Only fill in plural noun list when needed
		//**********************
		internal static void SetUpClanName(){
			// The null guard makes repeated calls cheap and keeps an existing list in place.
			if (PluralNouns == null) {
				//Nouns that are plural are used for most things
				//Such as clan names and party names
				PluralNouns = new string[] {
					"Artists","Gods","Masters","Demons","Lords","Kings","Overlords","Elephants","Birds",
					"Powers","Society","Community","Warriors","Organization","Fighters","Fishers","Hookers","Busters",
					"Reelers","Eagles","Potatoes","Champions","Snaggers",
					"Monkeys","Wings","Brains","Beasts","Bats","Kids",
					"Chum","Angels","Devils","Dancers","Slayers","Magic",
					"Hunters","Hamsters","Nova","Monsters","Tactics","Pride",
					"Ravens","Guardians","Wolverines","Zombies","Vampires",
					"Wolves","Spirits","Dragons","Anglers","Moon","Flames",
					"Steel","Alliance","Faction","Rogues","Blades","Club",
					"Tides","Reapers","Talons","Knights","Darkness","Drifters","Cabal",
					"Prophecies","Witches","Pirates","Justice","Horde",
					"Trolls","Barbarians","Explorers","Wind","Legion",
					"Crusaders","Vultures","Auras","Creatures","Adventurers","Shadows","Family",
					"Hydra","Typhoon","Storm","Foxes","Seraphs","Cruisers","Lightning",
					"Oasis","Hideout","Inferno","Skulls","Fury","Chaos",
					"Claws","Embers","Thunder","Apes",
					"Elites","Muscles","Noobs","Force","Bunch","Geeks",
					"Nerds","Gamers","Winners","Squad","Folks","Buddies",
					"Empire","Fort","Majesties","VIPs","Otters","Pandas",
					"Baboons","Rockers","Souls","Clowns","Jokers","Youths",
					"Tigers","Bunnies","Ninjas","Heroes","Villians",
					"Conquerors","Victors","Voyagers","Swashbucklers",
					"Crows","Titans","Venoms","Stars","Cosmos","Colossals",
					"Turtle","Rebels","Bandits","Minions","Juggernauts",
					"Entity","Jesters","Griffins","Goblins","Looters",
					"Unknowns","Outlaws","Hermits","Crew","Union",
					"Mob","Saints","Hammer","Oblivion",
					"Crushers","Blobs","Bones","Lumps",
					"Tribe","Blood","Bubbles","Band",
					"Weasels","Phantoms","Nightmare","Blokes",
					"Witches","Furballs","Vikings","Players",
					"Faces","Ears","Danger","Thorns","Weeds","Courage",
					"Genesis","Scorpions","Hearts",
					"Sacrifice","Sun"};
			}
		}
		
		
		//********************
		//Gets any kind of name - noun,adjective or personname
		//It can be male, female or gender neutral
		//This is the method that everything else calls
		//********************
		public static string GetAnyName(System.Random Rnd){
			// Each flag is true half the time, so half of all calls have Male equal to Female and
			// fall back to a random gender inside GetName.
			return GetName (Rnd.Next(0,2)==0, Rnd.Next(0,2)==0,Rnd);
		}
		
		//********************
		//An adjective and a plural noun for clan names etc.
		//********************
		public static string GetPluralNoun(){
			// Both lists are needed below, and they are filled by different setup methods, so each
			// is checked on its own.
			if (PluralNouns == null) {
				SetUpClanName();
			}
			if (Adjectives == null) {
				SetUpArrays();
			}
			string reply=" ";
			// This uses the shared SocialManagerMain.rnd rather than a passed-in Random, so its
			// results follow that generator's state. Example result: "Brave Wolves".
			reply = GetAdjective(SocialManagerMain.rnd)+ " " + PluralNouns[SocialManagerMain.rnd.Next(0,PluralNouns.Length)];
			return reply;
		}
		
		//*****************
		//Gets a name of maximum two sections
		//Choices here are
		//Male, Female or Mixed gender
		//In case of single section you only get person names
		//1st names, last names or both 1st and last names
		//In case of double sections replies can consist of
		//person names, nouns, or adjectives in combination
		//*****************
		public static string GetName(bool Male, bool Female,System.Random Rnd){
			// SetUpArrays fills all four base lists at once, so checking Adjectives covers the
			// name and noun lists too.
			if (Adjectives == null) {
				SetUpArrays();
			}
			bool MaleNow = Male;
			// Both flags true and both flags false are treated the same: the gender is picked with
			// a 50/50 roll.
			if (Male == Female) {
				//Since you either chose male or female
				//or "both" which is also the same as
				//NOT SELECTING any gender
				//You end up in this bracket if
				//either you AREN'T CHOOSING between male
				//and female OR you choose both, in which
				//case you end up with the same result 
				MaleNow = false;
				//Choose random between male and female
				if(Rnd.Next(0,2)==0) MaleNow = true; 
			} else if (Female == true) {
				// Only the case of Female alone needs setting here. Male alone already arrived
				// through MaleNow = Male.
				MaleNow = false;
			}
			
			
			// Every case of the switch below overwrites this start value.
			string reply=" ";
			//Here i pick a rule by rolling a dice
			//Basically, the different rules determine
			//which things should go together to
			//say, form a personname or a noun adjective
			switch (Rnd.Next(0,7)){
				//Noun Noun
				case 0:
					// Next(0,7) gives 0 to 6. Cases 0 to 4 each have a 1 in 7 chance, and the
					// default takes 5 and 6, so it has a 2 in 7 chance.
					reply = GetNoun(Rnd)+ " " + GetNoun(Rnd);
					break;
				//PersonName1 Noun
				case 1:
					// Cases 1 and 3 build the same shape, so "person name then noun" comes out 2
					// times in 7.
					reply = GetName(MaleNow,Rnd)+ " " + GetNoun(Rnd);
					break;
				//Noun PersonName2
				case 2:
					reply = GetNoun(Rnd)+ " " + GetName(MaleNow,Rnd);
					break;
				//PersonName Noun
				case 3:
					reply = GetName(MaleNow,Rnd)+ " " + GetNoun(Rnd);
					break;
				//Adjective Personname
				case 4:
					reply = GetAdjective(Rnd)+ " " + GetName(MaleNow,Rnd);
					break;
				// This covers rolls 5 and 6. Example result: "Sneaky Dragon".
				default:
					reply = GetAdjective(Rnd)+ " " + GetNoun(Rnd);
					break;
			}
			return reply;
		}
		
		private static string GetNoun(System.Random Rnd){
			if (Nouns == null) SetUpArrays();
			return Nouns[Rnd.Next(0,Nouns.Length)];
		}
		
		private static string GetAdjective(System.Random Rnd){
			// Checking Nouns is enough because SetUpArrays fills Adjectives in the same call.
			if (Nouns == null) SetUpArrays();
			return Adjectives[Rnd.Next(0,Adjectives.Length)];
		}
		
		//*****************
		//If you want a purely gendered name
		//Then use one of the overrides
		//which specifies male or female
		//*****************
		private static string GetName(bool Male,System.Random Rnd){
			// Male picks from MaleNames only. Otherwise the pick comes from FemaleNames, so a call
			// with false never gives a male name.
			if (Nouns == null) SetUpArrays();
			if (Male) return MaleNames[Rnd.Next(0,MaleNames.Length)];
			else return FemaleNames[Rnd.Next(0,FemaleNames.Length)];
		}
	}
}
