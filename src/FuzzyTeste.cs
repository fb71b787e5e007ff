/*
 * Small fuzzy controller that maps water level and ammunition count to a score for attacking,
 * waiting or fleeing. Each input is scaled and run through three inspector AnimationCurves (low,
 * medium, high) to get memberships. regras crosses every water set with every ammo set, takes the
 * smaller membership as each rule's strength and assigns an action from a fixed 3x3 table.
 * whatShouldIDoNext then averages the action weights by strength. Awake builds the domains, so
 * calls must come after it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FuzzyTeste : MonoBehaviour
{
    [Header("Agua")]
    [SerializeField]
    public AnimationCurve pouco;
    [SerializeField]
    public AnimationCurve media;
    [SerializeField]
    public AnimationCurve muito;

    [Header("Balas")]
    [SerializeField]
    public AnimationCurve balasPouco;
    [SerializeField]
    public AnimationCurve balasMedia;
    [SerializeField]
    public AnimationCurve balasMuito;

    [Header("Atacar")]
    [SerializeField]
    public AnimationCurve atacarPouco;
    [SerializeField]
    public AnimationCurve atacarMedio;
    [SerializeField]
    public AnimationCurve atacarMuito;


    List<FAM> fam = new List<FAM>();
    DOM domAgua, domBalas, domAtacar;

    private void Awake()
    {
        domAgua = new DOM(pouco, media, muito);
        domBalas = new DOM(balasPouco, balasMedia, balasMuito);
        domAtacar = new DOM(atacarPouco, atacarMedio, atacarMuito);

        // Sample call with no water and 20 shots; its result is discarded.
        whatShouldIDoNext(0, 20);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The action weights (attack 0.1, wait 0.3, flee 0.5) averaged by each rule's strength, so
    /// only rules that all flee give 0.5.
    /// </summary>
    public float whatShouldIDoNext(float agua, int balas)
    {
        // setValues divides by 100, so inputs 0 to 100 sample the curves at 0 to 1.
        domAgua.setValues(agua);
        domBalas.setValues(balas);

        regras();

        //0 = Atacar (0.100f)
        //2 = Esperar  (0.300f)
        //1 < = Fugir    (0.500f)

        float val = 0;
        float forca = 0;
        for (int i = 0; i < fam.Count; i++)
        {
            forca += fam[i].valor;
            switch (fam[i].acao)
            {
                case condicao.atacar:
                    val += fam[i].valor * 0.100f;
                    break;
                case condicao.esperar:
                    val += fam[i].valor * 0.300f;
                    break;
                case condicao.fugir:
                    val += fam[i].valor * 0.500f;
                    break;
            }
        }
        // Worked case: water fully low and ammo 0.5 medium, 0.5 high give two attack rules of
        // strength 0.5, so val = (0.05 + 0.05) / 1.0 = 0.1. If no rule fires, forca is 0 and the
        // float division yields NaN.
        val /= forca;
        return val;
    }

    void regras()
    {
        fam = new List<FAM>();
        for (int i = 0; i < domAgua.valores.Length; i++)
        {
            for (int j = 0; j < domBalas.valores.Length; j++)
            {
                // A rule's strength is the smaller of its two memberships; zero-strength rules are
                // dropped.
                float auxFAM = domAgua.valores[i] > domBalas.valores[j] ? domBalas.valores[j] : domAgua.valores[i];
                if (auxFAM != 0)
                {
                    FAM auxAdd = new FAM();
                    auxAdd.valor = auxFAM;

                    // Low water waits with few shots and attacks otherwise. Medium water flees
                    // with few, waits with some and attacks with many. High water always flees.
                    if (i == 0 && j == 0)
                        auxAdd.acao = condicao.esperar;
                    if (i == 0 && j == 1)
                        auxAdd.acao = condicao.atacar;
                    if (i == 0 && j == 2)
                        auxAdd.acao = condicao.atacar;

                    if (i == 1 && j == 0)
                        auxAdd.acao = condicao.fugir;
                    if (i == 1 && j == 1)
                        auxAdd.acao = condicao.esperar;
                    if (i == 1 && j == 2)
                        auxAdd.acao = condicao.atacar;

                    if (i == 2 && j == 0)
                        auxAdd.acao = condicao.fugir;
                    if (i == 2 && j == 1)
                        auxAdd.acao = condicao.fugir;
                    if (i == 2 && j == 2)
                        auxAdd.acao = condicao.fugir;

                    fam.Add(auxAdd);
                }
            }
        }
    }

    public class FAM
    {
        public float valor;
        public condicao acao;
    }

    public enum condicao
    {
        atacar,
        fugir,
        esperar,
    }

    public class DOM
    {
        AnimationCurve poucoAC;
        AnimationCurve medioAC;
        AnimationCurve muitoAC;
        /// <summary>
        /// Memberships in low, medium, high order; i and j in regras index this order.
        /// </summary>
        public float[] valores = new float[3];

        public DOM(AnimationCurve pouco, AnimationCurve medio, AnimationCurve muito)
        {
            poucoAC = pouco;
            medioAC = medio;
            muitoAC = muito;
        }

        public void setValues(float entrada)
        {
            entrada /= 100;
            // Each membership is rounded by formatting with F, the culture's default decimal
            // places, usually two, and parsing back.
            valores[0] = float.Parse(poucoAC.Evaluate(entrada).ToString("F"));
            valores[1] = float.Parse(medioAC.Evaluate(entrada).ToString("F"));
            valores[2] = float.Parse(muitoAC.Evaluate(entrada).ToString("F"));
        }
    }
}
