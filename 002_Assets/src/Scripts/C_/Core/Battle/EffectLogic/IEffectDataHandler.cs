namespace Pelsaza.Battle
{
    //目的: 各EffectData Handlerが実装する効果の発動
    public interface IEffectDataHandler
    {
        void Run();
    }
}
