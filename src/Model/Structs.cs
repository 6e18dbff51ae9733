/*
 * Holds the training menu as a static array of seven TrainingStruct entries, built once by the
 * type's static initializer.
 */
namespace Model
{
    public class Structs
    {
        /// <summary>
        /// Entries are listed in order of their first argument, 0 to 6, so each entry's array index
        /// equals that number. The array is public and shared, so any change to it is seen by every
        /// reader.
        /// </summary>
        public static TrainingStruct[] trainingStructs =
        {
            new TrainingStruct(0,"ランニング",20,"HP|2",0.8f, "基本的なトレーニング、モンスターのHPを上昇させる。", "running", "TrainingIcon/00","体力育生Lv"),
            new TrainingStruct(1,"筋トレ",20,"ATK|2",1f, "基本的なトレーニング、モンスターの攻撃力を上昇させる。", "kintore", "TrainingIcon/01", "筋力育成Lv"),
            new TrainingStruct(2,"忍耐",20,"DEF|2",1f, "基本的なトレーニング、モンスターの守備力を上昇させる。", "nintai", "TrainingIcon/02", "守備育成Lv"),
            new TrainingStruct(3,"ダッシュ",20,"SPEED|2",1f, "基本的なトレーニング、モンスターの素早さを上昇させる。", "dash", "TrainingIcon/03","素早さ育生Lv"),
            new TrainingStruct(4,"勉強",15,"WIS|2",0.5f, "基本的なトレーニング、モンスターの賢さを上昇させる。", "benkyo", "TrainingIcon/04","賢さ育生Lv"),
            new TrainingStruct(5,"的あて",15,"ACC|2",0.5f, "基本的なトレーニング、モンスターの命中率を上昇させる。", "matoate", "TrainingIcon/05","命中率育生Lv"),
            new TrainingStruct(6,"回避",15,"EVA|2",0.8f, "基本的なトレーニング、モンスターの回避率を上昇させる。", "kaihi", "TrainingIcon/06","回避率育生Lv"),
        };
    }
}
