/*
 * Stand-in for echsecur.dll, the library that builds the secured exchange file.
 * creer_ficsec packs the files of a newline-separated list, uncompressed, into a zip archive
 * named by the exchange file; the product signature is not used. Backslashes in the paths are
 * read as folder separators. Returns 0 on success, non-zero on failure.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static unsigned long crc32_calcul(const unsigned char *donnees, size_t taille)
{
    unsigned long crc = 0xFFFFFFFFUL;
    size_t i;
    int k;
    for (i = 0; i < taille; i++) {
        crc ^= donnees[i];
        for (k = 0; k < 8; k++)
            crc = (crc >> 1) ^ (0xEDB88320UL & (0UL - (crc & 1UL)));
    }
    return crc ^ 0xFFFFFFFFUL;
}

static void ecrire16(FILE *f, unsigned long v)
{
    fputc((int)(v & 0xFF), f);
    fputc((int)((v >> 8) & 0xFF), f);
}

static void ecrire32(FILE *f, unsigned long v)
{
    ecrire16(f, v & 0xFFFF);
    ecrire16(f, (v >> 16) & 0xFFFF);
}

static void chemin_unix(char *chemin)
{
    for (; *chemin; chemin++)
        if (*chemin == '\\')
            *chemin = '/';
}

/* Writes the part of a zip header shared by local and central entries, from "version needed". */
static void ecrire_entete(FILE *f, unsigned long crc, unsigned long taille, size_t lgnom)
{
    ecrire16(f, 20);     /* version needed */
    ecrire16(f, 0);      /* flags */
    ecrire16(f, 0);      /* stored */
    ecrire16(f, 0);      /* time */
    ecrire16(f, 0x21);   /* date: 1980-01-01 */
    ecrire32(f, crc);
    ecrire32(f, taille);
    ecrire32(f, taille);
    ecrire16(f, (unsigned long)lgnom);
    ecrire16(f, 0);      /* extra field */
}

int creer_ficsec(const char *sSigProduit, const char *sFicEch, const char *sLstFic)
{
    char *liste, *ficech, *ligne, *suivant;
    char **noms;
    unsigned long *crcs, *tailles, *positions;
    size_t nb = 0, max = 1, i;
    unsigned long debut_central, fin_central;
    FILE *sortie;
    const char *c;
    int res = 0;

    (void)sSigProduit;
    if (sFicEch == NULL || sLstFic == NULL)
        return 1;
    for (c = sLstFic; *c; c++)
        if (*c == '\n')
            max++;
    liste = strdup(sLstFic);
    ficech = strdup(sFicEch);
    noms = calloc(max, sizeof(char *));
    crcs = calloc(max, sizeof(unsigned long));
    tailles = calloc(max, sizeof(unsigned long));
    positions = calloc(max, sizeof(unsigned long));
    chemin_unix(liste);
    chemin_unix(ficech);
    sortie = fopen(ficech, "wb");
    if (sortie == NULL) {
        res = 2;
        goto fin;
    }
    for (ligne = liste; ligne != NULL && res == 0; ligne = suivant) {
        FILE *entree;
        unsigned char *donnees;
        long taille;
        const char *nom;

        suivant = strchr(ligne, '\n');
        if (suivant != NULL)
            *suivant++ = '\0';
        ligne[strcspn(ligne, "\r")] = '\0';
        if (*ligne == '\0')
            continue;
        entree = fopen(ligne, "rb");
        if (entree == NULL) {
            res = 3;
            break;
        }
        fseek(entree, 0, SEEK_END);
        taille = ftell(entree);
        fseek(entree, 0, SEEK_SET);
        donnees = malloc(taille > 0 ? (size_t)taille : 1);
        if (fread(donnees, 1, (size_t)taille, entree) != (size_t)taille)
            res = 4;
        fclose(entree);
        nom = strrchr(ligne, '/') != NULL ? strrchr(ligne, '/') + 1 : ligne;
        noms[nb] = strdup(nom);
        crcs[nb] = crc32_calcul(donnees, (size_t)taille);
        tailles[nb] = (unsigned long)taille;
        positions[nb] = (unsigned long)ftell(sortie);
        ecrire32(sortie, 0x04034B50UL);
        ecrire_entete(sortie, crcs[nb], tailles[nb], strlen(nom));
        fwrite(nom, 1, strlen(nom), sortie);
        fwrite(donnees, 1, (size_t)taille, sortie);
        free(donnees);
        nb++;
    }
    debut_central = (unsigned long)ftell(sortie);
    for (i = 0; i < nb; i++) {
        ecrire32(sortie, 0x02014B50UL);
        ecrire16(sortie, 20);   /* version made by */
        ecrire_entete(sortie, crcs[i], tailles[i], strlen(noms[i]));
        ecrire16(sortie, 0);    /* comment */
        ecrire16(sortie, 0);    /* disk */
        ecrire16(sortie, 0);    /* internal attributes */
        ecrire32(sortie, 0);    /* external attributes */
        ecrire32(sortie, positions[i]);
        fwrite(noms[i], 1, strlen(noms[i]), sortie);
    }
    fin_central = (unsigned long)ftell(sortie);
    ecrire32(sortie, 0x06054B50UL);
    ecrire16(sortie, 0);
    ecrire16(sortie, 0);
    ecrire16(sortie, nb);
    ecrire16(sortie, nb);
    ecrire32(sortie, fin_central - debut_central);
    ecrire32(sortie, debut_central);
    ecrire16(sortie, 0);
    if (fclose(sortie) != 0 && res == 0)
        res = 5;
fin:
    for (i = 0; i < nb; i++)
        free(noms[i]);
    free(noms);
    free(crcs);
    free(tailles);
    free(positions);
    free(liste);
    free(ficech);
    return res;
}
